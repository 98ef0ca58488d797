/*
 * Static fields shared between scripts; CollisoinDetect writes HouseNo and doorNo, and the door
 * button reads them.
 */
using UnityEngine;

public class GameConstants
{
    public static int currentLevelPage = 1;
    public static int HouseNo;
    public static int doorNo;
}
