/*
 * Drives one ball. Awake adds it to the shared ball counter, and Update destroys it and takes it
 * back off that counter once it falls behind the global shift on z. The launch methods build a
 * direction on the x–z plane, normalize it and scale it by the shared ball speed, then apply it as
 * an instant velocity change. Two of them also set a small constant pull toward negative z.
 * SetDestroyerBall swaps which color object is shown and toggles the effect object.
 */
using UnityEngine;

public class BallScript : MonoBehaviour 
{
	private bool ballIsActive;
	private Vector3 vBallInitialForce;
	private Rigidbody m_Rigidbody;
	
	public GameObject m_BallDestroyerSFX;
	public GameObject m_BallColorLight;
	public GameObject m_BallColorDark;
	
	void Awake()
	{
		ballIsActive = false;
		m_Rigidbody = GetComponent<Rigidbody>();
		// Update takes this increment back when the ball leaves play, so the counter tracks live
		// balls.
		GameParameter.instace.iBallCounter++;
		ChangeSize(GameParameter.instace.fBallSize);
		
		m_BallColorLight.SetActive(true);
		m_BallColorDark.SetActive(false);
	}

	void Start () 
	{
		ballIsActive = true;
	}
	
	void Update () 
	{
		if(!ballIsActive){return;}
		
		// The ball is removed once it is more than 2 units behind the shift, e.g. shift z 10
		// removes it below z 8.
		float fBallZpos = GameParameter.instace.vGlobalShift.z - 2f;
		if(transform.position.z < fBallZpos)
		{
			GameParameter.instace.iBallCounter--;
			// Clearing the flag keeps Update from decrementing the counter again in the frames
			// before the deferred Destroy takes effect.
			ballIsActive = false;
			Destroy(gameObject);
		}
	}
	
	public void AddBatForse()
	{
		float x = Random.Range(0f, 50f);
		float z = 100;

		// x ends in −25..25 against z 100, so the launch is at most about 14 degrees off straight
		// ahead.
		x = x - 25;
		
		vBallInitialForce = new Vector3(x, 0f, z);
		// Normalizing before scaling makes the speed equal fBallSpeed whatever the angle.
		vBallInitialForce.Normalize();
		vBallInitialForce *= GameParameter.instace.fBallSpeed;

		m_Rigidbody.AddForce(vBallInitialForce, ForceMode.VelocityChange);
		ChangeConstantForce();
	}
	
	public void AddDirectForse(float fCutentX, float fCutentZ)
	{
		// Zeroing first makes the resulting velocity exactly direction times speed instead of
		// adding to the old motion.
		m_Rigidbody.velocity = Vector3.zero;
		m_Rigidbody.angularVelocity = Vector3.zero;
		
		vBallInitialForce = new Vector3(fCutentX, 0f, fCutentZ);
		vBallInitialForce.Normalize();
		vBallInitialForce *= GameParameter.instace.fBallSpeed;

		m_Rigidbody.AddForce(vBallInitialForce, ForceMode.VelocityChange);
	}
	
	public void AddRandomForce()
	{
		float x = Random.Range(0, 20);
		float z = Random.Range(0, 20);

		// The int overload of Random.Range gives 0..19, so x and z fall in −10..9; if both are 0
		// the normalized vector is zero and the ball stays at rest.
		x = x - 10;
		z = z - 10;
		
		m_Rigidbody.velocity = Vector3.zero;
		m_Rigidbody.angularVelocity = Vector3.zero;
		
		vBallInitialForce = new Vector3(x, 0f, z);
		vBallInitialForce.Normalize();
		vBallInitialForce *= GameParameter.instace.fBallSpeed;

		m_Rigidbody.AddForce(vBallInitialForce, ForceMode.VelocityChange);
		ChangeConstantForce();
	}
	
	public void ChangeSpeed(float fCurentChange)
	{
		Vector3 vTemp = m_Rigidbody.velocity;
		// Scales the current velocity, e.g. 0.5 halves the speed and keeps the direction.
		vTemp = vTemp * fCurentChange;
		m_Rigidbody.velocity = vTemp;
	
	}
	
	public void ChangeSize(float fCurentChange)
	{
		Vector3 vTemp = new Vector3(fCurentChange, fCurentChange, fCurentChange);
		transform.localScale = vTemp;
	}
	
	public void SetDestroyerBall(bool b_CurentState)
	{
		m_BallDestroyerSFX.SetActive(b_CurentState);
		
		if(b_CurentState)
		{
			m_BallColorLight.SetActive(false);
			m_BallColorDark.SetActive(true);
		}
		else
		{
			m_BallColorLight.SetActive(true);
			m_BallColorDark.SetActive(false);
		}
	}
	
	public void ChangeConstantForce()
	{
		// Needs a ConstantForce component on the same object.
		GetComponent<ConstantForce>().force = new Vector3(0f, 0f, -0.1f);
	}
}
