using UnityEngine;

/// <summary>
/// Points a quad's UVs at one sub-rectangle of an atlas texture given in pixels.
/// </summary>
public class AtlasTextureUV : MonoBehaviour {
    public Material AtlasMaterial;
    public int textureWidth;
    public int textureHeight;

    /// <summary>
    /// x=(x)
    /// y=(y)
    /// z=(width)
    /// w=(height)
    /// </summary>
    public Vector4 atlasCoordinates;

    /// <summary>
    /// x=left
    /// y=top
    /// z=right
    /// w=bottom
    /// </summary>
    public Vector4 offsets;

    /// <summary>
    /// new uv for the plane
    /// </summary>
    public Vector2[] newUVs;

    /// <summary>
    /// The mesh renderer of the plane
    /// </summary>
    public MeshRenderer mr;
    private MeshFilter mf;

    void Awake() {
        mr = GetComponent<MeshRenderer>();
        mr.sharedMaterial = AtlasMaterial;
        mf = GetComponent<MeshFilter>();

        offsets = new Vector4();
        //gets the offsets that will be used to modify the UVs of the plane
        setOffsets();
        newUVs = new Vector2[4];
        //sets the new UVs of the plane
        setUVs();
    }

    /// <summary>
    /// This method converts the atlas coordinates into offset values
    /// </summary>
    public void setOffsets() {
        // Pixel values become 0..1 fractions, e.g. x=256 on a 1024-wide texture gives 0.25.
        offsets.x = atlasCoordinates.x / textureWidth;
        offsets.y = atlasCoordinates.y / textureHeight;
        offsets.z = (atlasCoordinates.z) / textureWidth;
        offsets.w = (atlasCoordinates.w) / textureHeight;
    }

    /// <summary>
    /// This method applies the new Atlased UVs to the plane.
    /// </summary>
    public void setUVs() {
        // V is negated so y counts down from the top of the atlas. Index order 2,3 top and 0,1
        // bottom follows the plane's vertex order.
        newUVs[2] = new Vector2(offsets.x, -offsets.y);
        newUVs[3] = new Vector2((offsets.x + offsets.z), -offsets.y);
        newUVs[0] = new Vector2(offsets.x, -offsets.y - offsets.w);
        newUVs[1] = new Vector2((offsets.x + offsets.z), -offsets.y - offsets.w);

        // mf.mesh gives this object its own mesh copy, so other planes keep their UVs.
        mf.mesh.uv = newUVs;
    }

}
