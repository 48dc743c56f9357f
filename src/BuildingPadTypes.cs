/*
 * Lists the building pad types of the current Revit document in a Dynamo dropdown and outputs the
 * chosen one as a Revit element. Opening a document rebuilds the list through the shared event
 * proxy, and Dispose detaches that handler. PopulateItemsCore fills the items, and BuildOutputAst
 * reads the selected item back and turns its element id into a script call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreNodeModels;
using Dynamo.Applications;
using Dynamo.Graph.Nodes;
using Autodesk.Revit.DB;
using RevitServices.Persistence;
using ProtoCore.AST.AssociativeAST;

namespace WombatDynamoUINodes
{
	[NodeName("Building Pad Types")]
	[NodeCategory("WombatDynamo.BuildingPad.BuildingPadType")]
	[NodeDescription("A dropdown list of Building Pad Types")]
	[IsDesignScriptCompatible]
	public class BuildingPadTypes : DSDropDownBase
	{
		public BuildingPadTypes() : base("Building Pad Type")
		{
			// Rebuilds the list whenever a document opens, and the handler stays attached until
			// Dispose.
			DynamoRevitApp.EventHandlerProxy.DocumentOpened += Controller_RevitDocumentChanged;
		}

        private void Controller_RevitDocumentChanged(object sender, EventArgs e)
		{
			PopulateItems();
		}

		public override void Dispose()
		{
            DynamoRevitApp.EventHandlerProxy.DocumentOpened -= Controller_RevitDocumentChanged;
            base.Dispose();
		}
		protected override SelectionState PopulateItemsCore(string currentSelection)
		{
			Items.Clear();
			var collector = new FilteredElementCollector(DocumentManager.Instance.CurrentDBDocument);
			collector.OfClass(typeof(BuildingPadType));

			var types = collector.ToElements();
			if (!types.Any())
			{
				Items.Add(new DynamoDropDownItem("No Building Pad Types Available", null));
				SelectedIndex = 0;
				return SelectionState.Restore;
			}

			// Items are sorted by name, and equal names keep collector order; each item stores the
			// element itself so BuildOutputAst can read its id.
			Items = new System.Collections.ObjectModel.ObservableCollection<DynamoDropDownItem>(types.Select(x => new DynamoDropDownItem(x.Name, x)).OrderBy(x => x.Name));

            return SelectionState.Restore;
		}

		public override IEnumerable<AssociativeNode> BuildOutputAst(List<AssociativeNode> inputAstNodes)
		{
			var element = Items.ElementAtOrDefault(SelectedIndex)?.Item as Element;
			var node = element == null
				? AstFactory.BuildNullNode()
				: AstFactory.BuildFunctionCall("Revit.Elements.ElementSelector", "ByElementId", new List<AssociativeNode> { AstFactory.BuildIntNode(element.Id.IntegerValue) });
			return new[] { AstFactory.BuildAssignment(GetAstIdentifierForOutputIndex(0), node) };
		}
	}
}
