/*
 * Internal enum, visible only within its assembly, naming three drive options, numbered 0 to 2.
 */
namespace UnityStandardAssets.Vehicles.Car
{
    internal enum CarDriveType
    {
        FrontWheelDrive,
        RearWheelDrive,
        FourWheelDrive
    }
}
