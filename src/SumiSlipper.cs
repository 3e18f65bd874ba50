using UnityEngine;

public class SumiSlipper : MonoBehaviour 
{
	/// <summary>
	/// Sideways grip used while slipping; default grip is read from the first wheel in Init.
	/// </summary>
	[SerializeField] float SlipGrip = 0.2f;
	[SerializeField] ParticleSystem[] slipEffects;
	/// <summary>
	/// Each ink hit restarts a 2 second timer, so driving on ink keeps the slip going.
	/// </summary>
	private const float SlipDuration = 2f;
	WheelCollider[] wheel;
	float defaultGlip;
	float slipEndTime;
	bool isSlip;

	float emissionRate = 23;
	
	// Use this for initialization
	void Start () 
	{
		UnityStandardAssets.Vehicles.Car.CarController controller = GetComponent<UnityStandardAssets.Vehicles.Car.CarController>();
		Init(controller.m_WheelColliders);
		setEffectEnable(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(checkColor(transform.position, transform.up * -1))
			SetSlip();

		UpdateSlip();
	}
	
	bool checkColor(Vector3 pos, Vector3 dir){
		RaycastHit hit;
		Ray ray = new Ray(pos, dir);
		int mask = 1 << LayerMask.NameToLayer("PaintaableStage");
		if(!Physics.Raycast (ray, out hit, 1, mask))
			return false;
		
		var r = hit.collider.GetComponent<Renderer>();
		
		//  If the shape doesn't have a renderer or material we can't paint it
		if (r == null)
			return false;
		
		// Make sure our material has a texture on the right channel
		var t = r.material.mainTexture as Texture2D;
		
		if (t == null)
			return false;
		
		// Get texture coord (0,0 is bottom left, 1,1 is top right)
		var c = hit.textureCoord;
		
		//  Convert into pixel coord (0,0 is bottom left, w,h is top right)
		c.x *= t.width;
		c.y *= t.height;
		
		// UV times size, floored, e.g. u 0.5 on a 256 wide texture reads column 128.
		int x = (int)Mathf.Floor(c.x);
		int y = (int)Mathf.Floor(c.y);
		
		Color color = t.GetPixel(x, y);
		// Only pixels at least half opaque count as ink; their colour also tints the slip
		// particles.
		if(color.a >= 0.5f){
			setColor(color);
			return true;
		}
		return false;
	}
	
	
	public bool IsSlip{
		get{ return isSlip; }
	}
	
	public void Init(WheelCollider[] col){
		wheel = col;
		
		// Only wheel 0 is read; every wheel is restored to this value when the slip ends.
		defaultGlip = wheel[0].sidewaysFriction.extremumValue;
	}
	
	public void SetSlip() {
		isSlip = true;
		slipEndTime = Time.time + SlipDuration;
		
		setGripValue(SlipGrip);
		setEffectEnable(true);
	}
	
	public void UpdateSlip() {
		if (!isSlip)
			return;
		
		if(slipEndTime <= Time.time) {
			isSlip = false;
			setGripValue(defaultGlip);
			setEffectEnable(false);
		}
	}
	
	void setGripValue(float v) {
		for(int i=0; i<wheel.Length; i++){
			// The friction curve is a struct, so it is copied, changed and written back.
			WheelFrictionCurve curve = wheel[i].sidewaysFriction;
			curve.extremumValue = v;
			wheel[i].sidewaysFriction = curve;
		}
	}

	void setColor(Color c){
		// Lightens the ink colour for the particles, e.g. black becomes (0.3, 0.2, 0.2).
		c += new Color (0.3f, 0.2f, 0.2f);

		foreach(var particle in slipEffects)
			particle.startColor = c;
	}

	void setEffectEnable(bool isActive){
		// Effects are toggled through emission rate, 23 or 0, so live particles finish instead of
		// vanishing.
		var rate = new ParticleSystem.MinMaxCurve (isActive ? this.emissionRate : 0);
		foreach(var particle in slipEffects){
			var em = particle.emission;
			em.rate = rate;
		}
	}
}
