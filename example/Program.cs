// The host's part: places the nodes on an empty model, opens a model holding the types given as Class=Name,
// prints what each node lists and hands on, then deletes the nodes.
using System;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using CoreNodeModels;
using Dynamo.Applications;
using Dynamo.Graph.Nodes;
using WombatDynamoUINodes;

var nodes = new DSDropDownBase[] { new BuildingPadTypes(), new RailingTypes(), new RoofTypes() };
var document = new Document();
foreach (var argument in args)
{
	var parts = argument.Split('=', 2);
	var element = (Element)Activator.CreateInstance(typeof(Element).Assembly.GetTypes().Single(x => x.Name == parts[0]));
	element.Name = parts[1];
	document.Add(element);
}
DynamoRevitApp.EventHandlerProxy.OpenDocument(document);
foreach (var node in nodes)
{
	Console.WriteLine(node.GetType().GetCustomAttribute<NodeNameAttribute>().Name + ": " + string.Join(", ", node.Items.Select(x => x.Name)));
	Console.WriteLine("  hands on: " + node.BuildOutputAst(new()).Single());
	node.Dispose();
}
