/*
 * Plays a sprite-sheet animation by rewriting the four UVs of this object's mesh every frame. The
 * real time elapsed since Start or the last OnEnable, multiplied by fps, picks a cell, which is
 * mapped to a column and row of a colCount by rowCount grid, shifted by colNumber and rowNumber.
 * With playOnce set, the UVs collapse to zero after all totalCells have been shown instead of
 * looping.
 */
using UnityEngine;
using System.Collections.Generic;

public class kAnimatedTexture_Ext : MonoBehaviour
{
    
    public int colCount = 4;
    public int rowCount = 4;

    public int rowNumber = 0; //Zero Indexed
    public int colNumber = 0; //Zero Indexed
    public int totalCells = 4;
    public int fps = 10;
    private Vector2 offset;
    public bool playOnce = true;
    private Mesh showMesh;
    public float startTime;
    void Start()
    {
        showMesh = GetComponent<MeshFilter>().mesh;
        startTime = Time.realtimeSinceStartup;
    }
    void Update()
    {
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
    }

    void OnEnable()
    {
        startTime = Time.realtimeSinceStartup; 
    }

    void OnDisable()
    {

    }

    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // Example: at fps 10 with 0.35 s elapsed, index is 3. With colCount 4 and rowCount 4,
        // uIndex is 3 and vIndex is 0, giving an offset of (0.75, 0.75), the top-right cell,
        // because V is counted down from the top. totalCells must be nonzero for the modulo below.
        int index = (int)((Time.realtimeSinceStartup - startTime) * fps);
        // Repeat when exhausting all cells
        if (index < totalCells || !playOnce)
        {
            index = index % totalCells;

            // Size of every cell
            float sizeX = 1.0f / colCount;
            float sizeY = 1.0f / rowCount;
            var size = new Vector2(sizeX, sizeY);
            
            // split into horizontal and vertical index
            var uIndex = index % colCount;
            float vIndex = index / colCount;
            
            offset = new Vector2((uIndex + colNumber) * size.x, 1.0f - size.y - (vIndex + rowNumber) * size.y);

            // The four UVs are applied to the mesh vertices in this order, so the mesh needs
            // exactly four vertices whose corners match it; Unity rejects a uv array whose length
            // differs from the vertex count.
            List<Vector2> l = new List<Vector2>();
            l.Add(offset);
            l.Add(offset + size);
            l.Add(offset + new Vector2(size.x, 0));
            l.Add(offset + new Vector2(0, size.y));
           
            showMesh.uv = l.ToArray();

        }
        else {
            List<Vector2> l = new List<Vector2>();
            l.Add(Vector2.zero);
            l.Add(Vector2.zero);
            l.Add(Vector2.zero);
            l.Add(Vector2.zero);
            showMesh.uv = l.ToArray();        
        }
    }
}
