/*
 * Prepares a canvas for text and shared resources. It sets the font family, grayscale rendering
 * and ideal formatting on the canvas so that descendant text inherits them. It then merges two
 * XAML dictionaries into the canvas resources.
 */
using System;
using System.Windows;
using System.Windows.Controls;

sealed class CanvasSetup
{
    public static void ApplyTextDefaults(Canvas canvas)
    {
        canvas.SetValue(TextBlock.FontFamilyProperty, new System.Windows.Media.FontFamily(CanvasInteraction.FontFamilyName));
        System.Windows.Media.TextOptions.SetTextRenderingMode(canvas, System.Windows.Media.TextRenderingMode.Grayscale);
        System.Windows.Media.TextOptions.SetTextFormattingMode(canvas, System.Windows.Media.TextFormattingMode.Ideal);
        // Each dictionary loads from a pack URI in the Designer assembly once its Source is set,
        // so its keys resolve for the canvas and its children.
        ResourceDictionary rd1 = new ResourceDictionary();
        rd1.Source = new Uri("/Designer;component/Resources/Actions.xaml", UriKind.RelativeOrAbsolute);
        canvas.Resources.MergedDictionaries.Add(rd1);
        ResourceDictionary rd2 = new ResourceDictionary();
        rd2.Source = new Uri("/Designer;component/Resources/Images.xaml", UriKind.RelativeOrAbsolute);
        canvas.Resources.MergedDictionaries.Add(rd2);
    }
}
