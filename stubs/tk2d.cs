// A plain stand-in for 2D Toolkit, not the toolkit: sprites by id and name, text meshes, buttons
// that send their message when clicked, and camera anchors that do nothing. Written for this
// project from the scripts' calls.
using System;
using UnityEngine;

/// <summary>
/// The art is missing: a collection is only its sprite names, by id.
/// </summary>
public class tk2dSpriteCollectionData : UnityEngine.Object {
	public string[] spriteNames;
}

public class tk2dSprite : MonoBehaviour {
	public tk2dSpriteCollectionData Collection;
	public int spriteId;

	public void SetSprite(int newSpriteId) {
		spriteId = newSpriteId;
	}

	public void SetSprite(string spriteName) {
		spriteId = Array.IndexOf(Collection.spriteNames, spriteName);
	}
}

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}

public class tk2dButton : MonoBehaviour {
	public GameObject targetObject;
	public string messageName;

	/// <summary>
	/// A click sends the message to the target, and only while the button is enabled.
	/// </summary>
	public void Click() {
		if (enabled) {
			targetObject.SendMessage(messageName);
		}
	}
}

public class tk2dCameraAnchor : MonoBehaviour {
}
