/*
 * Exercises BRALEFEN_NetworkPackage on start. Three string packages are nested as a list between
 * two ints in an outer package, whose byte length is logged and whose bytes are fed into a new
 * package. The first int and the nested ids and strings are then read back and logged.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class Tests : MonoBehaviour {

	// Use this for initialization
	void Start () {

		BRALEFEN_NetworkPackage test = new BRALEFEN_NetworkPackage(1);

		test.WriteValue("hello1");

		BRALEFEN_NetworkPackage test1 = new BRALEFEN_NetworkPackage(11);
		test1.WriteValue("hello2");
		
		BRALEFEN_NetworkPackage test2 = new BRALEFEN_NetworkPackage(111);
		test2.WriteValue("hello3 hello3");

		List<BRALEFEN_NetworkPackage> list = new List<BRALEFEN_NetworkPackage>();
		list.Add(test);
		list.Add(test1);
		list.Add(test2);

		BRALEFEN_NetworkPackage package = new BRALEFEN_NetworkPackage(2);
		package.WriteValue(2);
		package.WriteList(list);
		package.WriteValue(2);

		Debug.Log(package.GetBytes().Length);

		BRALEFEN_NetworkPackage test3 = new BRALEFEN_NetworkPackage(package.GetBytes());

		Debug.Log(test3.ReadValue<int>());

		// Reads follow the write order, so the int comes first and the list second.
		List<BRALEFEN_NetworkPackage> list1 = test3.ReadList<BRALEFEN_NetworkPackage>();

		foreach(BRALEFEN_NetworkPackage p in list1)
		{
			Debug.Log(p.Id + " / " + p.ReadValue<string>());
		}

	}

}
