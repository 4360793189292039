/*
 * Serializable container for the volume fraction, resolution and fullscreen flag that
 * SettingsStorage keeps and saves.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class SettingsData
{
	public float VolumePerc = 1.0f;
	public ResSwitcherData ResData = new ResSwitcherData();
	public bool FullScreen = false;
}
