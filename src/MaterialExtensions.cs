using UnityEngine;

/// <summary>
/// Material.SetAlpha, used by the outro's balloon fades: sets the alpha of the material's colour.
/// </summary>
public static class MaterialExtensions {

	public static void SetAlpha(this Material material, float alpha)
	{
		Color color = material.color;
		color.a = alpha;
		material.color = color;
	}
}
