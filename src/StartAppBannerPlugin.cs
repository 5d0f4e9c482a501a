/*
 * Tracks the device orientation as a "Landscape" or "Portrait" string. Start seeds it from
 * Input.deviceOrientation, treating only LandscapeLeft as landscape and otherwise leaving
 * "Unknown". hasOrientationChanged compares the name of Screen.orientation against the stored
 * value.
 */
using System;
using UnityEngine;

public class StartAppBannerPlugin : MonoBehaviour {

  private string currentOrientation = "Unknown";

  // Use this for initialization
  void Start () {
    if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft){
      currentOrientation = "Landscape";
    }
    else if(Input.deviceOrientation == DeviceOrientation.Portrait){
      currentOrientation = "Portrait";
    }
}

// Update is called once per frame
void Update () {
  }
  private bool hasOrientationChanged()
  {
      var landscape = Screen.orientation.ToString().Equals("Landscape");
      // While the state is "Unknown", neither branch matches. For example, if the state is
      // "Portrait" and the screen reports "Landscape", the state flips and true is returned once.
      if(landscape && currentOrientation.Equals("Portrait"))
      {
        currentOrientation = "Landscape";
        return true;
      }
      var  portrait = Screen.orientation.ToString().Equals("Portrait");
      if(portrait && currentOrientation.Equals("Landscape"))
      {
        currentOrientation = "Portrait";
        return true;
      }
      return false;
  }
}
