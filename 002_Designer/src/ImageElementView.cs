/*
 * A Grid holding one WPF Image whose source is loaded from the ImageStore by path and place.
 * Setting the path reloads the image at once, and the place changes only together with a path. The
 * stretch choice is kept alongside so it can be read back.
 */
using System.Windows.Controls;
using System.Windows.Media;

using Designer.Core.Entity;

sealed class ImageElementView : Grid
{
    System.Windows.Controls.Image _image;
    ImageStore _imageStore;
    Designer.Core.Entity.Image.ImagePlace _imagePlace;
    bool _stretchToFit;
    string _path;

    public ImageElementView(ImageStore imageStore, Designer.Core.Entity.Image.ImagePlace imagePlace)
    {
        _imageStore = imageStore;
        _imagePlace = imagePlace;

        _image = new System.Windows.Controls.Image();
        _image.SnapsToDevicePixels = true;
        
        Children.Add(_image);
    }

    public string GetPath()
    {
        return _path;
    }

    public void SetPath(string path)
    {
        _path = path;
        _image.Source = _imageStore.LoadImage(_path, _imagePlace);
    }

    public Designer.Core.Entity.Image.ImagePlace GetPlace()
    {
        return _imagePlace;
    }

    public void SetPathAndPlace(string path, Designer.Core.Entity.Image.ImagePlace imagePlace)
    {
        _path = path;
        _imagePlace = imagePlace;
        _image.Source = _imageStore.LoadImage(path, imagePlace);
    }

    public bool GetStretchToFit()
    {
        return _stretchToFit;
    }

    /// <summary>
    /// True keeps the aspect ratio (Uniform); false fills the bounds and may distort the image
    /// (Fill).
    /// </summary>
    public void SetStretchToFit(bool stretchToFit)
    {
        _stretchToFit = stretchToFit;
        _image.Stretch = stretchToFit ? Stretch.Uniform : Stretch.Fill;
    }

    public ImageSource GetSource()
    {
        return _image.Source;
    }
}
