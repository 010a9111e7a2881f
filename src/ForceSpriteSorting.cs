/*
 * Copies this object's SpriteRenderer sorting layer and order onto an optional particle renderer
 * and line renderer. This happens once in Start, so later changes to the sprite's sorting are not
 * passed on. RequireComponent guarantees the SpriteRenderer exists.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ForceSpriteSorting: MonoBehaviour
{
    public ParticleSystem _particleSystem;
    public LineRenderer _lineRenderer;
    
    SpriteRenderer spriteRenderer;
    int sortingLayerID;
    int sortingOrder;
    
    Renderer _renderer;
    
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        sortingLayerID = spriteRenderer.sortingLayerID;
        sortingOrder = spriteRenderer.sortingOrder;
        
        // Either reference may be left empty; a null one is skipped.
        if (_particleSystem != null)
        {
            _renderer = _particleSystem.GetComponent<Renderer>();
            _renderer.sortingLayerID = sortingLayerID;
            _renderer.sortingOrder = sortingOrder;
        }
        
        if (_lineRenderer != null)
        {
            _lineRenderer.sortingLayerID = sortingLayerID;
            _lineRenderer.sortingOrder = sortingOrder;
        }
    }
}
