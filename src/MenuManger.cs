/*
 * Switches between named menus: GoToMenu hides every active menu with another MenuName, activates
 * the ones that match and records the index, and Start opens the menu at DefaultMenu.
 */
using UnityEngine;

public class MenuManger : MonoBehaviour 
{
	public int DefaultMenu = 0;
	public GameObject[] Menus = new GameObject[0];
	
	int currentMenu = 0;
	
	void Start () 
	{
		currentMenu = DefaultMenu;
		GoToMenu(Menus[DefaultMenu].GetComponent<MenuBase>().MenuName);
	}
	
	public void GoToMenu(string menuName)
	{
		for(int i = 0; i < Menus.Length; i++)
		{
			MenuBase tempMenu = Menus[i].GetComponent<MenuBase>();
			// A hidden menu is left alone; if names repeat, each match is activated and
			// currentMenu ends on the last one.
			if(tempMenu.IsActive() == true && tempMenu.MenuName != menuName)
			{
				tempMenu.HideMenu();
			}
			else if(tempMenu.MenuName == menuName)
			{
				tempMenu.ActivateMenu();
				currentMenu = i;
			}
		}
	}
	
	public MenuBase GetCurrentMenu()
	{
		return Menus[currentMenu].GetComponent<MenuBase>();
	}
}
