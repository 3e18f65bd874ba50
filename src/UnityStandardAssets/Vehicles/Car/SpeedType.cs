/*
 * Internal enum choosing between MPH and KPH speed units, with MPH as 0.
 */
namespace UnityStandardAssets.Vehicles.Car
{
    internal enum SpeedType
    {
        MPH,
        KPH
    }
}
