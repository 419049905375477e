using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

/// <summary>
/// Clase base de los paneles de edición de propiedades. Se encarga de
/// desplegar el panel con el aspecto correcto y de aplicar una funcion
///  cuando se presiona Enter en alguno de sus controles.
/// </summary>
public class PropertiesEditor : UserControl
{
    /// <summary>
    /// Contenedor de los controles del panel
    /// </summary>
    protected FrameworkElement _Container;

    /// <summary>
    /// Forma de manejar las dimensiones del panel
    /// </summary>
    private SizeOption _sizeOption;

    /// <summary>
    /// Procedimiento que se desea ejecutar cuando se hace enter sobre
    ///  el panel. Comunmente indica que el panel se debe cerrar.
    /// </summary>
    public Action OnEnd;

    /// <summary>
    /// Raised when the panel ends (by default through OnEnd), so the element is read back from its view.
    /// </summary>
    public event Action PropertiesChanged;

    private Designer.Controls.Properties.PropertyMainFormView mainForm;

    public PropertiesEditor()
    {
        OnEnd = RaisePropertiesChanged;
    }

    /// <summary>
    /// Crea un nuevo panel de edición de propiedades
    /// </summary>
    /// <param name="Container">Contenido del panel</param>
    /// <param name="sizeOption">Opción de tratamiento del tamaño
    ///  del panel</param>
    public PropertiesEditor(FrameworkElement Container,
        SizeOption sizeOption = SizeOption.OptimizeLength)
    {
        _Container = Container;
        _sizeOption = sizeOption;
        OnEnd = RaisePropertiesChanged;
        Effect = new DropShadowEffect() { BlurRadius = 25, ShadowDepth = 2, Opacity = 0.5 };
        // Enter applies the values and then calls OnEnd; Escape only calls OnEnd. OnEnd has to be
        // assigned before keys arrive.
        KeyDown += delegate(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                PutValues();
                OnEnd();
            }
            else if (e.Key == Key.Escape)
            {
                OnEnd(); 
            }
        };
    }

    /// <summary>
    /// Contenedor usado por la forma de edición
    /// </summary>
    public FrameworkElement GetContainer()
    {
        return _Container;
    }
    
    /// <summary>
    /// Procedimiento que es invocado cuando se deben leer los valores desde la
    /// forma de edición para aplicarlos al elemento.
    /// </summary>
    protected virtual void LoadValues()
    {
    }

    /// <summary>
    /// Carga los valores hacia el elemento.
    /// </summary>
    public void PutValues()
    {
        LoadValues();
        OrderContainer();
    }

    /// <summary>
    /// Shows this panel in the given grid inside its frame (PropertyMainFormView).
    /// </summary>
    public void AttachTo(Grid grid)
    {
        GetMainForm().SetViewModel(this);
        GetMainForm().ShowIn(grid);
    }

    protected virtual Designer.Controls.Properties.PropertyMainFormView GetMainForm()
    {
        return mainForm ?? (mainForm = new Designer.Controls.Properties.PropertyMainFormView());
    }

    /// <summary>
    /// The frame's OK: applies the values and ends the panel.
    /// </summary>
    public Action CloseAction
    {
        get { return delegate { PutValues(); OnEnd(); }; }
    }

    /// <summary>
    /// Puts the panel's fields back to the values of the edited view, which only PutValues changes.
    /// </summary>
    public void RevertChanges()
    {
        ReadValues();
    }

    /// <summary>
    /// Fills the panel's fields from the edited view.
    /// </summary>
    protected virtual void ReadValues()
    {
    }

    private void RaisePropertiesChanged()
    {
        if (PropertiesChanged != null)
        {
            PropertiesChanged();
        }
    }

    /// <summary>
    /// Se encarga de acomodar los controles según la opción de tamaño indicada.
    /// </summary>
    private void OrderContainer()
    {
        // no hai nada que ordenar
        if (_sizeOption == SizeOption.NoResize) return;

        // se guardan las dimensiones originales
        double originalHeight = _Container.Height;
        double originalWidth = _Container.Width;

        // se miden el mínimo de espacio que requiere el diseño para los contenidos.
        _Container.Height = double.NaN;
        _Container.Width = double.NaN;

        _Container.UpdateLayout();
        // An infinite available size keeps DesiredSize from being clipped to the current space.
        _Container.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

        // cambiar el tamaño a lo que quiere el layout
        if (_sizeOption == SizeOption.Resize)
        {
            _Container.Height = _Container.DesiredSize.Height;
            _Container.Width = _Container.DesiredSize.Width;
        }
        else if (_sizeOption == SizeOption.OptimizeLength)
        {
            // OptimizeLength only grows the container: an original of 200x100 with a desired size
            // of 150x140 ends up 200x140.
            _Container.Height = originalHeight;
            _Container.Width = originalWidth;

            // si el tamaño en alto que quiere el layout es mayor al de la forma todavía
            if (_Container.DesiredSize.Height > originalHeight)
                _Container.Height = _Container.DesiredSize.Height;
            // si el tamaño en longitud que requiere el layout es mayor...
            if (_Container.DesiredSize.Width > originalWidth)
                _Container.Width = _Container.DesiredSize.Width;
        }
    }
}
