/*
 * Abstract base for a tab's document that holds its title, its DocumentState, whether it belongs
 * to a package, a thumbnail that raises PropertyChanged, and the change handlers tied to its
 * state. The parameterless constructor marks a package document with no state, while the named
 * constructor marks a file document and gives it a fresh DocumentState. SetChangeHandlers stores
 * handlers that DetachHandlers later removes from the state's modified listeners and its undo
 * stack.
 */
namespace Designer.Core.Documents
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Windows.Media.Imaging;
    
    
    /// <summary>
    /// Base information for tab's document
    /// </summary>
    [Serializable()]
    public abstract class AbstractDocumentInfo : INotifyPropertyChanged
    {
        private string name;
        
        private bool in_package;
        private DocumentState data;
        public event PropertyChangedEventHandler PropertyChanged;
        
    private RenderTargetBitmap thumbnail;
        
    private Action<bool> onTabIsChanged;
        
    private EventHandler onAnyChange;

    private DocumentRenderer renderer;
        
        internal abstract void AcceptVisitor(IDocumentActivationHandler visitor);
        /// <summary>
        /// Initialize package document
        /// </summary>
        public AbstractDocumentInfo()
        {
            // Package documents get no DocumentState here, so SetData must run before GetData
            // returns anything or DetachHandlers can work.
            this.in_package = true;
        }
        
        /// <summary>
        /// Initialize file document
        /// </summary>
        /// <param name="name"></param>
        protected AbstractDocumentInfo(string name)
        {
            this.name = name;
            this.in_package = false;
            // A file document starts with a new, empty state.
            this.SetData(new DocumentState());
        }
        
        /// <summary>
        /// Gets or sets title
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        
        internal DocumentState GetData()
        {
            return this.data;
        }
        
        internal void SetData(DocumentState value)
        {
            this.data = value;
        }
        
        internal bool IsInPackage()
        {
            return this.in_package;
        }
        
        internal void SetInPackage(bool value)
        {
            this.in_package = value;
        }
        
        /// <summary>
        /// Gets or sets thumbnail
        /// </summary>
        [XmlIgnore()]
        public RenderTargetBitmap Thumbnail
        {
            get
            {
                return this.thumbnail;
            }
            set
            {
                this.thumbnail = value;
                // Raising the notification lets bound views redraw the thumbnail, and the property
                // name is taken from StringTable.
                this.OnPropertyChanged(StringTable.ResolveString(-1319285863));
            }
        }
        
        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the call does nothing.
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Keeps the renderer that last drew this document.
        /// </summary>
        internal void SetRenderer(DocumentRenderer renderer)
        {
            this.renderer = renderer;
        }

        /// <summary>
        /// The handlers are only stored here; they must be the same delegates registered on the
        /// state for the later removal to match them.
        /// </summary>
        internal void SetChangeHandlers(Action<bool> onTabIsChanged, EventHandler onAnyChange)
        {
            this.onTabIsChanged = onTabIsChanged;
            this.onAnyChange = onAnyChange;
        }
        
        internal void DetachHandlers()
        {
            // Removal uses the stored delegates and needs data to be non-null.
            this.data.RemoveModifiedListener(this.onTabIsChanged);
            this.data.GetUndoStack().RemoveChangedListener(this.onAnyChange);
            // Clearing the fields drops the references, so a repeated call passes null to the
            // removal methods.
            this.onTabIsChanged = null;
            this.onAnyChange = null;
        }
    }
}
