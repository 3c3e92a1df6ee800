/*
 * Gives renderers private copies of their materials and puts the originals back later.
 * GetMaterials swaps a renderer's shared material for a copy the first time it sees that renderer,
 * remembers the pair, and collects the pairs, without duplicates, into the given list or a new
 * one. SetSharedMaterial restores the originals for the renderers under a root and forgets them.
 * The single instance is created on first access to current.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialManager
{
	public class Pair
	{
		public Material sharedMaterial;
		public Material material;
	}

	private static MaterialManager manager;
	private Dictionary<Renderer, Pair> pairs = new Dictionary<Renderer, Pair>();

	public static MaterialManager current
	{
		get { return manager == null ? manager = new MaterialManager() : manager; }
	}

	// the renderers under root get their own copies of their materials
	public List<Pair> GetMaterials(GameObject root, List<Pair> materials)
	{
		if(materials == null)
			materials = new List<Pair>();

		foreach(Renderer r in root.GetComponentsInChildren<Renderer>(true))
		{
			if(r.sharedMaterial == null)
				continue;

			Pair pair;
			if(!pairs.TryGetValue(r, out pair))
			{
				pair = new Pair();
				pair.sharedMaterial = r.sharedMaterial;
				pair.material = new Material(r.sharedMaterial);
				r.sharedMaterial = pair.material;
				pairs.Add(r, pair);
			}
			if(!materials.Contains(pair))
				materials.Add(pair);
		}
		return materials;
	}

	public void SetSharedMaterial(GameObject root)
	{
		foreach(Renderer r in root.GetComponentsInChildren<Renderer>(true))
		{
			Pair pair;
			if(pairs.TryGetValue(r, out pair))
			{
				r.sharedMaterial = pair.sharedMaterial;
				pairs.Remove(r);
			}
		}
	}
}
