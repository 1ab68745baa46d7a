/*
 * Declares the event signature that passes UserControlHandlerArgs to subscribers.
 */
namespace Cardio.ViewModel
{
    public delegate void UserControlHandler(object sender, UserControlHandlerArgs args);
}
