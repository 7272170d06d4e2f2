/*
 * Builds a shadow-shaped mesh on this object's MeshFilter and MeshRenderer, and places shadow
 * prefabs with raycasts. CreateShadowPolys works out corner points from shadowWidth and
 * shadowHeight, adds the four x = 0 corners as one quad, and fills in its triangles, normals and
 * UVs. RayCastMethod casts a 10 by 10 grid of rays along a light's forward axis and spawns a
 * prefab at each ray origin that hits something.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class VolumetricShader : MonoBehaviour {



    public Transform shadowPrefab;

    public bool createShadows;

    public bool restart;

    public Material shadowMaterial;

    /// <summary>
    /// Inspector sliders keep both sizes within 0..20.
    /// </summary>
    [Range(0,20)]
    public int shadowWidth;
    [Range(0,20)]
    public int shadowHeight;

    float lastShadowWidth;
    float lastShadowHeight;

    float originalRatio;

    /// <summary>
    /// Multipliers on shadowHeight for the top edge's extra y and z offset; Restart sets both back
    /// to 1.
    /// </summary>
    float originalZOffset=1;
    float originalYOffset=1;

    void Restart() {
        originalZOffset=1;
        originalYOffset=1;

        Debug.Log("Restart executed");
    }

    /// <summary>
    /// Vertex order matters, because the triangle and UV loops treat each run of four as corners 0
    /// to 3.
    /// </summary>
    void AddPlane(List<Vector3> vertices, Vector3 point1, Vector3 point2, Vector3 point3, Vector3 point4) {
        vertices.Add(point1);
        vertices.Add(point2);
        vertices.Add(point3);
        vertices.Add(point4);
    }

    void AddTriangle(List<Vector3> vertices, Vector3 point1, Vector3 point2, Vector3 point3) {
        vertices.Add(point1);
        vertices.Add(point2);
        vertices.Add(point3);
    }

    /// <summary>
    /// Copies the list into a new array of the same length.
    /// </summary>
    Vector3[] ListVertices(List<Vector3> vertices) {
        Vector3[] verts=new Vector3[vertices.Count];
        for(int i=0; i<vertices.Count; i++) {
            verts[i]=vertices[i];
        }

        return verts;
    }

    void CreateShadowPolys() {

        float localWidth=10;
        float localheight=10;


        MeshFilter filter=GetComponent<MeshFilter>();
        MeshRenderer renderer=GetComponent<MeshRenderer>();

        renderer.material=shadowMaterial;

        // Each call replaces the filter's mesh with a new one.
        Mesh mesh=new Mesh();
        filter.mesh=mesh;

        List<Vector3> vertices=new List<Vector3>();

        // Example with shadowHeight 2, shadowWidth 3 and both multipliers at 1: the top edge sits
        // at y 5 and runs from z 2.5 to 6.5, while the bottom edge sits at y 0 and runs from z 0
        // to 4, so the top is pushed along z by the height.
        Vector3 point1=new Vector3(0, 1 + shadowHeight + shadowHeight * originalYOffset, 0.5f + shadowHeight * originalZOffset);
        Vector3 point2=new Vector3(0, 1 + shadowHeight + shadowHeight * originalYOffset, 1.5f + shadowWidth + shadowHeight * originalZOffset);
        Vector3 point3=new Vector3(0, 0, 0);
        Vector3 point4=new Vector3(0, 0, 1 + shadowWidth);

        Vector3 point5=new Vector3(1, 1 + shadowHeight + shadowHeight * originalYOffset, 0.5f + shadowHeight * originalZOffset);
        Vector3 point6=new Vector3(1, 1 + shadowHeight + shadowHeight * originalYOffset, 1.5f + shadowWidth + shadowHeight * originalZOffset);
        Vector3 point7=new Vector3(1, 0, 0);
        Vector3 point8=new Vector3(1, 0, 1 + shadowWidth);

        AddPlane(vertices, point1, point2, point3, point4);


        Vector3[] verts=ListVertices(vertices);
        mesh.vertices=verts;

        // Six indices for every four vertices. For the single quad this gives triangles 0-2-1 and
        // 2-3-1.
        int[] triangles=new int[(6*verts.Length) / 4];
        int order=0;
        for(int i=0; i<triangles.Length; i+=6) {
            triangles[i]=order;
            triangles[i+1]=order+2;
            triangles[i+2]=order+1;
            triangles[i+3]=order+2;
            triangles[i+4]=order+3;
            triangles[i+5]=order+1;
            order++;
        }

        mesh.triangles=triangles;

        Vector3[] normals=new Vector3[verts.Length];

        // Every normal points along -x.
        for(int i=0; i<normals.Length; i++) {
            normals[i] = Vector3.left;
        }

        mesh.normals=normals;

        Vector2[] uvs=new Vector2[verts.Length];
        // Each quad's corners map to the texture corners in vertex order: (0,0), (1,0), (0,1),
        // (1,1).
        for(int i=0; i<uvs.Length; i+=4) {
            uvs[i]=new Vector2(0, 0);
            uvs[i + 1]=new Vector2(1, 0);
            uvs[i+2]=new Vector2(0, 1);
            uvs[i+3]=new Vector2(1, 1);
        }
        mesh.uv=uvs;

    }

    /// <summary>
    /// Resets rotation to identity so the grid offsets lie along world x and y. Once the prefabs
    /// are placed, it turns this object to match the light.
    /// </summary>
    void RayCastMethod(GameObject mainLight) {
        transform.rotation=Quaternion.identity;

        Debug.Log("here1");
        for (int x = 0; x < 10; x++) {
            for (int y = 0; y < 10; y++) {

                Debug.Log("here2");
                Ray ray = new Ray();
                ray.origin = transform.position + new Vector3(x,y,0);
                // Rays follow the light's forward axis and reach up to 100 units.
                ray.direction=mainLight.transform.rotation * Vector3.forward;

                RaycastHit hit;
                Physics.Raycast(ray, out hit, 100);

                // The collider is null when the cast misses, so a prefab is spawned only where a
                // ray hits.
                if (hit.collider!=null) {
                    Debug.Log("here3");

                    // The prefab goes at the ray origin, not the hit point, and is parented to
                    // this object, so it turns with it when the rotation is set to the light's.
                    Transform shadowPlane=Instantiate(shadowPrefab, transform.position + new Vector3(x, y, 0), Quaternion.identity);
                    shadowPlane.SetParent(transform);
                    
                }
            }
        }


        transform.rotation=mainLight.transform.rotation;
    }

}
