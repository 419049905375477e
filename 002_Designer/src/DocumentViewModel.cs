using System.ComponentModel;

using System.Windows;

#region
using System.IO;
using Designer.Core.Entity;
using Designer.Core.Documents;
#endregion

#region PUBLIC CLASS DOCUMENTVIEWMODEL
/// <summary>
/// Display data for an open document.
/// </summary>
public sealed class DocumentViewModel : INotifyPropertyChanged
{
    #region PRIVATE FIELDS
    private Designer.Core.Documents.AbstractDocumentInfo docInfo;
    private string name;
    private bool isModified;
    #endregion
    #region PUBLIC CONSTRUCTORS
    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentViewModel"/> class.
    /// </summary>
    /// <param name="file">The file.</param>
    public DocumentViewModel(AbstractDocumentInfo file) 
    {
        // The name is not taken from the file. It stays null, and shows as empty, until Name is
        // set.
        isModified = false;
        docInfo = file;
    }
    #endregion
    #region PUBLIC EVENT HANDLERS
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion
    #region PUBLIC INDEXERS
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name 
    {
        get { return name; }
        set 
        { 
            name = value; 
            // DisplayFileName is derived from name, so bindings on it need their own notification.
            OnPropertyChanged("Name");
            OnPropertyChanged("DisplayFileName");
        }
    }
    #endregion
    #region INTERNAL METHODS
    /// <summary>
    /// For internal library only.
    /// </summary>
    /// <returns>File.</returns>
    internal AbstractDocumentInfo GetDocument() {
        return this.docInfo;
    }
    #endregion
    #region PUBLIC INDEXERS
    /// <summary>
    /// Gets the name of the file to display.
    /// </summary>
    /// <value>The name of the file to display.</value>
    public string DisplayFileName 
    {
        // Example: name "plan" with unsaved changes shows "plan*". A null name shows "" or "*".
        get { return (name == null ? "" : name) + (isModified ? "*" : string.Empty); }
    }
    #endregion
    #region PUBLIC METHODS
    /// <summary>
    /// Gets the modified state.
    /// </summary>
    /// <returns></returns>
    public bool IsModified()
    {
        return isModified;
    }

    /// <summary>
    /// Sets the modified state.
    /// </summary>
    /// <param name="ss">if set to <c>true</c> the document has unsaved changes.</param>
    public void SetModified(bool ss)
    {
        bool oldSs = isModified;
        isModified = ss;

        // Notifies only on an actual change, so repeated calls with the same state raise nothing.
        if (oldSs != ss)
        {
            OnPropertyChanged("DisplayFileName");
        }
    }

    /// <summary>
    /// Called when [property changed].
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    private void OnPropertyChanged(string propertyName)
    {
        // With no subscribers the notification is dropped.
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Refreshes the view model.
    /// </summary>
    public void Refresh()
    {
    }
    #endregion
}
#endregion
