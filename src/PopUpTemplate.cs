using UnityEngine;
using System.Collections.Generic;
using System;
public class PopUpTemplate 
{
    public string ID;
    public string Title;
	public string Text;
	public string ImgName;
	public string CornerImgName;
	
	public List<PopUpButtonTemplate> Buttons = new List<PopUpButtonTemplate>();

    public int Priority;

    public bool CloseByAnyClick = true;

    public Action<int> OnClose;

    // The item id or sprite of the last request for this popup, used whenever it comes up.
    public string ItemId;
    public Sprite Img;

    public PopUpTemplate() { }
}
