/// <summary>
/// Names six blend modes as a plain enum, numbered 0 to 5 in order.
/// </summary>
public enum P3D_BlendMode {
	AlphaBlend,
	AlphaBlendRgb,
	AlphaErase,
	AdditiveBlend,
	SubtractiveBlend,
	NormalBlend,
}
