/*
 * Scrolls this renderer's texture sideways by scrollSpeed units per second so the background
 * appears endless.
 */
using UnityEngine;

public class InfiniteBackground : MonoBehaviour
{
    public float scrollSpeed = 1f;
    private Material material;
    private float offset;

    void Start()
    {
        // Reading .material gives this renderer its own material instance.
        material = GetComponent<Renderer>().material;
    }

    void Update()
    {
        offset += Time.deltaTime * scrollSpeed;
        material.mainTextureOffset = new Vector2(offset, 0f);
    }
}
