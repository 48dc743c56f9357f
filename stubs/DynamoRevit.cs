// Stand-in for Dynamo for Revit (a host program): the open document and the proxy that tells when a document is opened.
using System;
using Autodesk.Revit.DB;
using RevitServices.Persistence;

namespace Dynamo.Applications
{
	public static class DynamoRevitApp
	{
		public static class EventHandlerProxy
		{
			public static event EventHandler DocumentOpened;

			public static void OpenDocument(Document document)
			{
				DocumentManager.Instance.CurrentDBDocument = document;
				DocumentOpened?.Invoke(document, EventArgs.Empty);
			}
		}
	}
}

namespace RevitServices.Persistence
{
	public class DocumentManager
	{
		public static DocumentManager Instance { get; } = new DocumentManager();

		public Document CurrentDBDocument { get; set; } = new Document();
	}
}
