/*
 * Offers the railing types of the active Revit document as a Dynamo dropdown whose output selects
 * the picked type. A document-opened handler on the shared proxy repopulates the list, and Dispose
 * removes the handler. PopulateItemsCore gathers and sorts the types by name, and BuildOutputAst
 * emits a call that fetches the selected element by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreNodeModels;
using Dynamo.Applications;
using Dynamo.Graph.Nodes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using RevitServices.Persistence;
using ProtoCore.AST.AssociativeAST;

namespace WombatDynamoUINodes
{
	[NodeName("Railing Types")]
	[NodeCategory("WombatDynamo.Railing.RailingType")]
	[NodeDescription("A dropdown list of Railing Types")]
	[IsDesignScriptCompatible]
	public class RailingTypes : DSDropDownBase
	{
		public RailingTypes() : base("Railing Type")
		{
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
			collector.OfClass(typeof(RailingType));

			var types = collector.ToElements();
			if (!types.Any())
			{
				// A placeholder with no element keeps the dropdown non-empty, and BuildOutputAst
				// emits null for it.
				Items.Add(new DynamoDropDownItem("No Railing Types Available", null));
				SelectedIndex = 0;
				return SelectionState.Restore;
			}

			Items = new System.Collections.ObjectModel.ObservableCollection<DynamoDropDownItem>(types.Select(x => new DynamoDropDownItem(x.Name, x)).OrderBy(x => x.Name));

			return SelectionState.Restore;
		}

		public override IEnumerable<AssociativeNode> BuildOutputAst(List<AssociativeNode> inputAstNodes)
		{
			// An index outside the list, or the placeholder, gives null; otherwise element id 512
			// becomes ElementSelector.ByElementId(512).
			var element = Items.ElementAtOrDefault(SelectedIndex)?.Item as Element;
			var node = element == null
				? AstFactory.BuildNullNode()
				: AstFactory.BuildFunctionCall("Revit.Elements.ElementSelector", "ByElementId", new List<AssociativeNode> { AstFactory.BuildIntNode(element.Id.IntegerValue) });
			return new[] { AstFactory.BuildAssignment(GetAstIdentifierForOutputIndex(0), node) };
		}
	}
}
