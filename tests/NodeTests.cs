using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using CoreNodeModels;
using Dynamo.Applications;
using WombatDynamoUINodes;
using Xunit;

// The stand-ins hold static state (the open document, the proxy), so these tests stay in one class.
public class NodeTests
{
	/// <summary>
	/// Adds no items and only counts refills, so the base class's calls can be seen.
	/// </summary>
	private class CountingDropDown : RevitDropDownBase
	{
		public int Fills;

		public CountingDropDown() : base("Count") { }

		protected override SelectionState PopulateItemsCore(string currentSelection)
		{
			Fills++;
			return SelectionState.Done;
		}
	}

	/// <summary>
	/// The plain Element gets id 1 and must never be listed, so the named elements get ids from 2.
	/// Opening the model fires the proxy event. The element added last is returned, or null when no
	/// names are given.
	/// </summary>
	private static Element Open(Type type, params string[] names)
	{
		var document = new Document();
		document.Add(new Element { Name = "Other" });
		Element last = null;
		foreach (var name in names)
		{
			last = (Element)Activator.CreateInstance(type);
			last.Name = name;
			document.Add(last);
		}
		DynamoRevitApp.EventHandlerProxy.OpenDocument(document);
		return last;
	}

	[Theory]
	[InlineData(typeof(BuildingPadTypes), typeof(BuildingPadType), "No Building Pad Types Available")]
	[InlineData(typeof(RailingTypes), typeof(RailingType), "No Railing Types Available")]
	[InlineData(typeof(RoofTypes), typeof(RoofType), "No Roof Types Available")]
	public void NodeListsTheOpenModelsTypesAndHandsOnTheChosenOne(Type nodeType, Type elementType, string placeholder)
	{
		Open(elementType);
		var node = (DSDropDownBase)Activator.CreateInstance(nodeType);
		Assert.Equal(new DynamoDropDownItem(placeholder, null), node.Items.Single());
		Assert.EndsWith(" = null;", node.BuildOutputAst(new()).Single().ToString());

		// Ids run Other 1, B 2, A 3. A is added last, so it is returned and also sorts first, and
		// the output picks element 3.
		var first = Open(elementType, "B", "A");
		Assert.Equal(new[] { "A", "B" }, node.Items.Select(x => x.Name));
		Assert.Same(first, node.Items[0].Item);
		Assert.EndsWith($" = Revit.Elements.ElementSelector.ByElementId({first.Id.IntegerValue});", node.BuildOutputAst(new()).Single().ToString());

		node.SelectedIndex = 1;
		// B sat at index 1. The refill gives B and C, so the check passes only if the selection
		// follows B to index 0.
		Open(elementType, "C", "B");
		Assert.Equal("B", node.Items[node.SelectedIndex].Name);

		node.Dispose();
		Open(elementType);
		// Still B and C. A node that kept refilling would show only the placeholder.
		Assert.Equal(2, node.Items.Count);
	}

	[Fact]
	public void RevitDropDownBaseFillsAgainOnEachOpenedDocumentUntilDisposed()
	{
		var dropDown = new CountingDropDown();
		Open(typeof(RoofType));
		// One fill comes from the base constructor and one from the opened model.
		Assert.Equal(2, dropDown.Fills);
		dropDown.Dispose();
		Open(typeof(RoofType));
		Assert.Equal(2, dropDown.Fills);
	}
}
