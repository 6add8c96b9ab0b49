/*
 * Draws an outline around a TextMesh with eight child TextMesh copies created in Awake and named
 * outline0 to outline7. Each Update copies the parent's text and formatting into them in colour
 * 線色. It then sets them at the eight compass offsets of 線寬 around the parent, moved 線距 along local
 * z. The child names are the only link between Awake and Update.
 */
using UnityEngine;

public class TextMeshOutline : MonoBehaviour 
{

    private TextMesh textMesh;
    private MeshRenderer meshRenderer;
    public float 線寬 = 1f;
    public float 線距 = 1f;

    public Color 線色 = Color.black;

    void Awake()
    {
        textMesh = GetComponent<TextMesh>();
        meshRenderer = GetComponent<MeshRenderer>();

        for (int i = 0; i <= 7; i++)
        {
            // Adding a TextMesh also brings the MeshRenderer it requires, which is why
            // GetComponent<MeshRenderer> just below finds one.
            GameObject child = new GameObject("outline" + i, typeof(TextMesh));
            child.transform.parent = transform;
            child.transform.localPosition = Vector3.zero;
            child.transform.localScale = Vector3.one;

            MeshRenderer mr = child.GetComponent<MeshRenderer>();
            // new Material copies the parent's material, so each outline child has its own
            // instance to draw with.
            mr.material = new Material(meshRenderer.material);
            mr.castShadows = false;
            mr.receiveShadows = false;

            // Copying the sorting layer keeps the outlines sorting in the same layer as the text.
            mr.sortingLayerID = meshRenderer.sortingLayerID;
            mr.sortingLayerName = meshRenderer.sortingLayerName;
        }

    }

    void Update()
    {
        for (int i = 0; i <= 7; i++)
        {
            // Children are found by name every frame. Renaming one, or adding another child with
            // the same name, changes which object is updated.
            TextMesh tm = transform.FindChild("outline" + i).GetComponent<TextMesh>();
            tm.color = 線色;
            tm.text = textMesh.text;
            tm.alignment = textMesh.alignment;
            tm.anchor = textMesh.anchor;
            // Every text and layout property is copied each frame, so edits to the parent show in
            // the outline on the next Update.
            tm.characterSize = textMesh.characterSize;

            tm.font = textMesh.font;
            tm.fontSize = textMesh.fontSize;
            tm.fontStyle = textMesh.fontStyle;

            tm.richText = textMesh.richText;
            tm.tabSize = textMesh.tabSize;
            tm.lineSpacing = textMesh.lineSpacing;
            tm.offsetZ = textMesh.offsetZ;
        }

        // The offsets run clockwise from straight up: 0 up, 2 right, 4 down, 6 left, with
        // diagonals between. With 線寬 0.05, each copy sits 0.05 away on x, y or both.
        transform.FindChild("outline0").transform.localPosition = new Vector3(0f, 線寬, 線距);
        transform.FindChild("outline1").transform.localPosition = new Vector3(線寬, 線寬, 線距);
        transform.FindChild("outline2").transform.localPosition = new Vector3(線寬, 0f, 線距);
        transform.FindChild("outline3").transform.localPosition = new Vector3(線寬, -線寬, 線距);
        transform.FindChild("outline4").transform.localPosition = new Vector3(0f, -線寬, 線距);
        transform.FindChild("outline5").transform.localPosition = new Vector3(-線寬, -線寬, 線距);
        transform.FindChild("outline6").transform.localPosition = new Vector3(-線寬, 0f, 線距);
        transform.FindChild("outline7").transform.localPosition = new Vector3(-線寬, 線寬, 線距);
    }
}
