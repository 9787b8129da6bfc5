/*
 * Animates a water mesh by moving each vertex up and down along a sine wave. The water material is
 * picked from the level number parsed from the scene name.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    Material newMat;
    float speed = 10;
    public float scaleX, scaleZ;
    Mesh mesh;

    Vector3[] baseHeight;
    public static Water instance;

    // Use this for initialization
    void Start()
    {
        instance = this;
        mesh = GetComponent<MeshFilter>().mesh;
        // The scene name must be two characters followed by a whole number; the number after them
        // is the level, and any other name makes int.Parse throw.
        string s = Application.loadedLevelName;
        string s2 = s.Substring(2);
        int level = int.Parse(s2);

        // Every tenth level uses Tile_7 and sits 0.5 higher; other levels above 20 use Tile_8, and
        // levels 8, 15, 19 and 26 hide the mesh.
        if (level % 10 == 0)
        {
            newMat = Resources.Load("texture/Tile_7", typeof(Material)) as Material;
            transform.Translate(0, 0.5f, 0);

        }
        else
        {
            newMat = Resources.Load("texture/Tile_6", typeof(Material)) as Material;
            if (level==8|| level==15 || level==19|| level == 26)
            {
                GetComponent<MeshRenderer>().enabled = false;
            }
            if(level>20)
            {
                newMat = Resources.Load("texture/Tile_8", typeof(Material)) as Material;
            }

        }
        gameObject.GetComponent<Renderer>().material = newMat;
    }
    public void EnableMesh(bool value)
    {
        GetComponent<Renderer>().enabled = value;
    }
    void Update()
    {
        // The rest vertices are captured once, so every frame offsets from the rest shape instead
        // of piling offsets up.
        if (baseHeight == null)
        {
            baseHeight = mesh.vertices;
        }
        Vector3[] vertices = new Vector3[baseHeight.Length];

        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 vertex = baseHeight[i];
            // The phase depends on each vertex's x plus y plus z, so vertices move out of step and
            // the surface ripples; scaleX sets the height and speed the rate.
            vertex.y += Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * scaleX;

            vertices[i] = vertex;
        }
        // update mesh, must be done after change vertices
        mesh.vertices = vertices;

        mesh.RecalculateNormals();
    }
}
