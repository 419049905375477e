/// <summary>
/// Removes a user control and whatever depends on it. Starting from one user control, it strips
/// references to it from every document and every other user control, then closes and forgets it. A
/// user control that stripping leaves empty is queued for removal in turn. User controls that lost
/// references but still hold elements are resynchronized afterwards. The surface is refreshed when
/// a document is active, and all documents are saved.
/// </summary>
internal sealed class UserControlReferenceUpdater {
	private ControlRepository controlRepository;
	
	private DocumentManager documentManager;
	
	private Designer.Core.Documents.AbstractDocumentInfo activeDocument;
	
	private DesignSurface designSurface;

	private System.Action<Designer.Core.Documents.AbstractDocumentInfo> documentRemoved;

	private System.Collections.Generic.Stack<Designer.Core.Documents.UserControlDocumentInfo> pending = new System.Collections.Generic.Stack<Designer.Core.Documents.UserControlDocumentInfo>();

	private System.Collections.Generic.HashSet<Designer.Core.Documents.UserControlDocumentInfo> affected = new System.Collections.Generic.HashSet<Designer.Core.Documents.UserControlDocumentInfo>();
	
	public UserControlReferenceUpdater (ControlRepository repository, DocumentManager manager, DesignSurface surface, System.Action<Designer.Core.Documents.AbstractDocumentInfo> removed) {
		controlRepository = repository;
		documentManager = manager;
		designSurface = surface;
		documentRemoved = removed;
	}
	
	public void UpdateReferences (Designer.Core.Documents.UserControlDocumentInfo userControl, Designer.Core.Documents.AbstractDocumentInfo active) {
		activeDocument = active;
		affected.Clear();
		pending.Clear();
		// A stack processes cascading removals depth-first; affected is rebuilt on every call.
		pending.Push(userControl);
		while (pending.Count > 0) {
			Designer.Core.Documents.UserControlDocumentInfo current = pending.Pop();
			RemoveReferencesFromDocuments(current);
			RemoveReferencesFromUserControls(current);
			// The callback runs before the document is closed and dropped from the repository.
			documentRemoved(current);
			documentManager.CloseDocument(current);
			controlRepository.Remove(current.Id);
		}
		// Runs once after all removals, so each user control is synchronized only in its final
		// state.
		SynchronizeAffected();
		if (active != null) {
			designSurface.Refresh();
		}
		documentManager.SaveAll();
	}
	
	private void RemoveReferencesFromUserControls (Designer.Core.Documents.UserControlDocumentInfo removed) {
		DocumentState state;
		System.Collections.Generic.List<Designer.Core.Entity.UserCompositControlReference> references;
		foreach (Designer.Core.Documents.UserControlDocumentInfo userControl in documentManager.GetUserControls()) {
			// Skips the user control being removed.
			if (userControl != removed) {
				state = userControl.GetData();
				references = state.GetElementStore().GetReferences(removed.Id);
				if (references.Count > 0) {
					RemoveReferences(references, userControl);
					// E.g. a user control whose only element was a reference to the removed one
					// ends up empty, so it is queued and not synchronized.
					if (state.GetElementStore().GetElements().Count == 0) {
						pending.Push(userControl);
						// Dropped from affected in case an earlier pass added it.
						affected.Remove(userControl);
					} else {
						affected.Add(userControl);
					}
				}
			}
		}
	}
	
	private void RemoveReferencesFromDocuments (Designer.Core.Documents.UserControlDocumentInfo removed) {
		System.Collections.Generic.List<Designer.Core.Entity.UserCompositControlReference> references;
		foreach (Designer.Core.Documents.DocumentInfo document in documentManager.GetDocuments()) {
			references = document.GetData().GetElementStore().GetReferences(removed.Id);
			if (references.Count > 0) {
				RemoveReferences(references, document);
			}
		}
	}
	
	private void SynchronizeAffected () {
		UserControlSynchronizer synchronizer = new UserControlSynchronizer(controlRepository, documentManager);
		foreach (Designer.Core.Documents.UserControlDocumentInfo userControl in affected) {
			synchronizer.VisitUserControl(userControl);
		}
	}
	
	private void RemoveReferences (System.Collections.Generic.IEnumerable<Designer.Core.Entity.UserCompositControlReference> references, Designer.Core.Documents.AbstractDocumentInfo document) {
		// The active document goes through the element editor so the surface updates; other
		// documents are edited in their stored data.
		if (document == activeDocument) {
			foreach (Designer.Core.Entity.UserCompositControlReference reference in references) {
				designSurface.ElementEditor().RemoveElement(reference);
			}
		} else {
			foreach (Designer.Core.Entity.UserCompositControlReference reference in references) {
				document.GetData().GetElementStore().Remove(reference);
			}
		}
	}
}
