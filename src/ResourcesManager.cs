/*
 * Loads assets from Resources under fixed folder prefixes by joining a folder such as "Prefabs/"
 * with the given name. The GameObject loaders instantiate the result, so each call returns a new
 * scene copy. The content-button loaders also set the copy's component ID and a sprite found by
 * LoadAtlasSprite.
 */
using UnityEngine;

public static class ResourcesManager
{
	public static GameObject LoadCustomization(string name)
	{
		UnityEngine.Object source = Resources.Load("Customization/" + name);

		// A missing asset never yields null here: an empty GameObject named name + "_Placeholder"
		// stands in.
		if (source != null) {
			return Object.Instantiate(source) as GameObject;
		} else {
			return new GameObject(name + "_Placeholder");
		}
	}

	public static GameObject LoadObjectPrefab(string name)
	{
		return Object.Instantiate( Resources.Load("Prefabs/" + name)) as GameObject;
	}

	public static GameObject LoadCustomizationContent(string name)
	{
		// All entries share one prefab; only the ID and the sprite differ per call.
		GameObject button = Object.Instantiate( Resources.Load("Prefabs/CustomizationContent" )) as GameObject;
		CustomizationContent content = button.GetComponent<CustomizationContent>();
		content.ID = name;
		content.SetImage(LoadAtlasSprite("Customization", name));

		return button;
	}

	public static DiscountOfferPanel LoadDiscountOfferPanel()
	{
		GameObject panel = Object.Instantiate( Resources.Load("Prefabs/DiscountOfferPanel" )) as GameObject;
		return panel.GetComponent<DiscountOfferPanel>();
	}

	public static MultiplayerFriendPanel LoadMultiplayerFriendPanel()
	{
		GameObject panel = Object.Instantiate( Resources.Load("Prefabs/MultiplayerFriendPanel" )) as GameObject;
		return panel.GetComponent<MultiplayerFriendPanel>();
	}

	public static MultiplayerPlayerPhoto LoadMultiplayerPlayerPhoto()
	{
		GameObject photo = Object.Instantiate( Resources.Load("Prefabs/MultiplayerPlayerPhoto" )) as GameObject;
		return photo.GetComponent<MultiplayerPlayerPhoto>();
	}

	public static MultiplayerDuelPanel LoadMultiplayerDuelPanel()
	{
		GameObject panel = Object.Instantiate( Resources.Load("Prefabs/MultiplayerDuelPanel" )) as GameObject;
		return panel.GetComponent<MultiplayerDuelPanel>();
	}

	public static GameObject LoadTrackStoreSpecial(string ID)
	{
		return Object.Instantiate( Resources.Load("Prefabs/StoreSpecials/"+ID )) as GameObject;
	}

	public static GameObject LoadTrackBlockButton(string ID)
	{
		GameObject button = Object.Instantiate( Resources.Load("Prefabs/TrackBlockButton")) as GameObject;
		TracKBlockButtonUI content = button.GetComponent<TracKBlockButtonUI>();
		content.ID = ID;
		content.SetImage(LoadAtlasSprite("TrackBlocks", ID));
		
		return button;
	}

	public static Font LoadFont(string name)
	{
		return Resources.Load<Font>("Fonts/" + name);
	}

	public static Sprite LoadUISprite(string name)
	{
		return Resources.Load<Sprite>("UI/" + name);
	}

	public static Sprite LoadAtlasSprite(string atlas, string name)
	{
		// Matches on the exact name with ".png" appended, e.g. name "a1" picks the atlas sprite
		// called "a1.png", not one called "a1".
		Sprite[] atlases = Resources.LoadAll<Sprite>("Atlases/" + atlas);
		foreach(Sprite s in atlases)
		{
			if (s.name.Equals(name+".png"))
			{
				return s;
			}
		}

		// Reached when nothing matches, including an empty atlas; returns whatever single Sprite
		// Resources.Load finds at the atlas path.
		return Resources.Load<Sprite>("Atlases/" + atlas);
	}

	public static TextAsset LoadText(string name)
	{
		return Resources.Load<TextAsset>("Texts/" + name);
	}

	public static Texture2D LoadImage(string name)
	{
		return Resources.Load<Texture2D>("Textures/" + name);
	}

	public static GameObject LoadParticle(string name)
	{
		// Each call spawns a new instance that the caller owns.
		return Object.Instantiate(Resources.Load("Particles/" + name)) as GameObject;
	}
}
