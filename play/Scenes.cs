using UnityEngine;

/// <summary>The build's scene list: the menu, the 21 test chambers, the intro and the outro; then, outside
/// the level chain, the two promo shots (chambers filmed through the level camera).</summary>
public static class Scenes
{
	public static void RegisterAll()
	{
		Host.Register(0, "_Menu", MenuScene.Build);
		for (int i = 1; i <= 21; i++) Host.Register(i, "Level" + i, ChamberScene.Build);
		Host.Register(22, "Intro", IntroScene.Build);
		Host.Register(23, "Outro", OutroScene.Build);
		Host.Register(StoryParts.PromoCamLevel, "PromoCam", ChamberScene.Build);
		Host.Register(StoryParts.PromoFinLevel, "PromoFin", ChamberScene.Build);
	}
}
