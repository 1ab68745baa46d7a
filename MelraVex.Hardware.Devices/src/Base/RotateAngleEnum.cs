/*
 * Four right-angle rotation steps, from zero to 270 degrees.
 */
namespace MelraVex.Hardware.Devices.Base
{
    public enum RotateAngleEnum
    {
        _0,
        _90,
        _180,
        _270
    }
}
