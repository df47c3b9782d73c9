/*
 * Stores per-car settings in PlayerPrefs under "Car_<currentCar>_<key>", so currentCar must be set
 * before saving or reading. Colors are stored as "r,g,b" with two decimals in invariant culture,
 * dropping alpha, e.g. (1, 0.5, 0.25) becomes "1.00,0.50,0.25".
 */
using UnityEngine;
using System.Globalization;






public static class GameData
{
    public static string currentCar;
    public static void AddCarSpec(string key, int o)
    {
        PlayerPrefs.SetString("Car_" + currentCar + "_" + key, o.ToString());

    }
    public static void AddCarSpec(string key, Color o)
    {
        PlayerPrefs.SetString("Car_"+currentCar+"_"+key, o.r.ToString("0.00", CultureInfo.InvariantCulture)+","+o.g.ToString("0.00", CultureInfo.InvariantCulture)+","+o.b.ToString("0.00", CultureInfo.InvariantCulture));

    }
    /// <summary>
    /// Returns def when nothing is stored under the key for the current car.
    /// </summary>
    public static string GetCarSpec(string key, string def = "")
    {
        return PlayerPrefs.GetString("Car_" + currentCar + "_" + key, def);

    }

}
