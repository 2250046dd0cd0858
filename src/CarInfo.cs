/*
 * Holds one car's saved record: its index, locked flag, and status lists for parts, wheels and
 * colors.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarInfo
{
    public int numberCar { get; set; }
    public bool lockedCar { get; set; }
    public List<StatusDetail> statusPart { get; set;}
    public List<StatusDetail> statusWhell { get; set; }
    public List<StatusDetail> statusColor { get; set; }
}
