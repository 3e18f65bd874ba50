/*
 * While the game is in progress, paints ink beneath the object each frame. It casts a sphere of
 * radius 0.5 for 3 units straight down from emitPoint against the PaintaableStage layer, then
 * paints the nearest UV1 point at every hit with Brush.
 */
using UnityEngine;

public class SumiEmitter : MonoBehaviour 
{
	[SerializeField] GameObject emitPoint;
	[SerializeField] P3D_Brush Brush;
	
	void Start () 
	{
	}
	
	void Update () 
	{
		if(SingletonMonoBehaviour<GameMgr>.Instance.state == GameState.InGame)
			emit();
	}
	
	void emit(){
		Ray ray = new Ray(emitPoint.transform.position, transform.up * -1);
		// Only colliders on the paintable stage's layer are hit.
		int mask = 1 << LayerMask.NameToLayer("PaintaableStage");
		RaycastHit[] hits = Physics.SphereCastAll(ray, 0.5f, 3f, mask);
		foreach(var hit in hits){
			var p = hit.collider.GetComponent<P3D_Paintable>();

			if (p != null){
				var painter = p.GetPainter();

				painter.SetBrush(Brush);
				painter.PaintNearest(hit.point, 0.1f, P3D_CoordType.UV1);
			}
		}
	}
}
