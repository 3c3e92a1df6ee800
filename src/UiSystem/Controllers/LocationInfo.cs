/*
 * A buyable location, exposing its info text as the description and its cost as the price.
 */
using UnityEngine;

public class LocationInfo : MonoBehaviour, IBuyable
{
  public Level.Type location;
  public string info;
  public int cost;
  
  public string description
  {
    get { return info; }
  }
  
  public int price
  {
    get { return cost; }
  }
}
