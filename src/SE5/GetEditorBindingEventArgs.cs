/*
 * Declares the handler delegate for events carrying GetEditorBindingEventArgs.
 */
namespace Genesis.SE5
{
    internal delegate void GetEditorBindingEventHandler(object sender, GetEditorBindingEventArgs e);
}
