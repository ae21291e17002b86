/*
 * Repeats NaughtyComponent's fields and attributes on a ScriptableObject asset, which is made from
 * the menu path set in CreateAssetMenu with the default file name NaughtyScriptableObject.
 */
using UnityEngine;
using NaughtyAttributes;

[CreateAssetMenu(
	fileName = "NaughtyScriptableObject",
	menuName = "NaughtyAttributes/NaughtyScriptableObject")]
public class NaughtyScriptableObject : ScriptableObject {
	[Header("integer")]
	public int integer;

	[Header("sprite")]
	[ShowAssetPreview(64, 64)]
	public Sprite sprite;

	[Header("dropdown")]
	[Dropdown("values")]
	public int dropdown;
    
	[Header("minMaxSlider")]
	[MinMaxSlider(0, 1)]
	public Vector2 minMaxSlider;

	[Header("slider")]
	[Slider(0, 10)]
	public int slider;
    
	[Header("list")]
	[ReorderableList]
	public float[] list;

	[Header("textArea")]
	[ResizableTextArea]
	public string textArea;

	[Header("zero")]
	[ReadOnly]
	public Vector3 zero = Vector3.zero;

	/// <summary>
	/// Dropdown("values") names this private array by string, so renaming it means changing both.
	/// </summary>
	private int[] values = new int[] { 1, 2, 3, 4 };

    [Header("health")]
    [ProgressBar("", 100, ProgressBarColor.Blue)]
    public float health = 50f;
}
