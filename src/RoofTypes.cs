/*
 * Fills a Dynamo dropdown with the roof types found in the current Revit document and outputs the
 * selected type. The list is refreshed on each document-opened event, and Dispose unhooks that
 * event. BuildOutputAst converts the chosen item's element id into an ElementSelector call, or
 * into null when nothing usable is selected.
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
	[NodeName("Roof Types")]
	[NodeCategory("WombatDynamo.Roof.RoofType")]
	[NodeDescription("A dropdown list of Roof Types")]
	[IsDesignScriptCompatible]
	public class RoofTypes : DSDropDownBase
	{
		public RoofTypes() : base("Roof Type")
		{
			DynamoRevitApp.EventHandlerProxy.DocumentOpened += Controller_RevitDocumentChanged;
		}

        private void Controller_RevitDocumentChanged(object sender, EventArgs e)
		{
			PopulateItems();
		}

		public override void Dispose()
		{
            // Unsubscribing keeps the static proxy from holding this node and repopulating it
            // after removal.
            DynamoRevitApp.EventHandlerProxy.DocumentOpened -= Controller_RevitDocumentChanged;
            base.Dispose();
		}
        protected override SelectionState PopulateItemsCore(string currentSelection)
		{
			Items.Clear();
			var collector = new FilteredElementCollector(DocumentManager.Instance.CurrentDBDocument);
			collector.OfClass(typeof(RoofType));

			var types = collector.ToElements();
			if (!types.Any())
			{
				Items.Add(new DynamoDropDownItem("No Roof Types Available", null));
				SelectedIndex = 0;
				return SelectionState.Restore;
			}

			// The cleared collection is replaced by a new name-sorted one built from the collected
			// elements, with each element kept as its item's value.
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
