/// <summary>
/// Chooses between two coordinate sets, with UV1 as 0 and UV2 as 1.
/// </summary>
public enum P3D_CoordType {
	UV1,
	UV2,
}
