/*
 * Turns a whole texture into a centre-pivoted sprite and keeps it with its package string.
 */
using UnityEngine;


namespace TorteTo
{
	internal class CustomSprite {
		public Sprite _sprite;
		public string _package;

		public CustomSprite (Texture2D tex, string package)
		{
			_sprite 	= Sprite.Create (tex,new Rect(0, 0, tex.width, tex.height),new Vector2(0.5f,0.5f));
			_package 	= package;
		}
	}
}
