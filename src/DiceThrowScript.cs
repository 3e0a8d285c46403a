using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game scene's die. A throw is read once the die has come to rest, and the active piece is
/// then moved by the value thrown.
/// </summary>
public class DiceThrowScript : MonoBehaviour
{

	public ForceMode forceMode;

	public float forceAmount = 10f;
	public float angularTorque = 10f;

	private Rigidbody rb;

	private bool diceIsSleeping = false;
	private bool diceFirstThrow = false;
	private Color posCol = new Color(0.5f, 0.86f, 0.55f, 1);
	private Color negCol = new Color(0.74f, 0.23f, 0.23f, 1);
	public Button throwButton;
	public PlayerMovement playerMovement;

	/// <summary>
	/// Static, so the movement, point and turn scripts read the throw without a reference to the
	/// die. diceIsThrown is true only on the frame the result is read.
	/// </summary>
	public static bool diceEnabled;
	public static bool diceIsThrown;
	public static int diceRolledValue;
	public static bool extraThrow;

	void Start ()
	{
		rb = GetComponent<Rigidbody> ();
		rb.maxAngularVelocity = 10000f;
		diceEnabled = true;
		diceIsThrown = false;
		extraThrow = false;
	}

	public void RollDice()
	{
		if (diceEnabled) 
		{
			diceEnabled = false;
			diceFirstThrow = true;
			diceIsSleeping = false;
			rb.AddForce ( new Vector3 (2 * Random.Range (0, 2) - 1, 0.4f, 2 * Random.Range (0, 2) - 1) * forceAmount, forceMode);
			rb.AddTorque ( new Vector3 (2 * Random.Range(0, 2) - 1, 2 * Random.Range(0, 2) - 1, 2 * Random.Range(0, 2) - 1) * angularTorque, forceMode);
		}
	}

	void Update ()
	{
		if (diceEnabled) 
		{
			throwButton.interactable = true;
			throwButton.image.color = posCol;
		} 
		else 
		{
			throwButton.interactable = false;
			throwButton.image.color = negCol;
		}
		if (rb.velocity == Vector3.zero && !diceIsSleeping && diceFirstThrow) 
		{
			if (rb.IsSleeping ())
			{
				diceIsSleeping = true;
				diceIsThrown = true;
				GetDiceCount ();
				playerMovement.PlayTurn ();
			}
		} 
		else 
		{
			diceIsThrown = false;
		}
	}

	/// <summary>
	/// Reads the face that points up, as the player order die does.
	/// </summary>
	void GetDiceCount()
	{
		float checkRollProcFW = Vector3.Dot (transform.forward, Vector3.up);
		if (checkRollProcFW > 0.99f) 
		{
			diceRolledValue = 1;
		}
		if (checkRollProcFW < -0.99f) 
		{
			diceRolledValue = 6;
		}
		float checkRollProcRT = Vector3.Dot (transform.right, Vector3.up);
		if (checkRollProcRT > 0.99f) 
		{
			diceRolledValue = 2;
		}
		if (checkRollProcRT < -0.99f) 
		{
			diceRolledValue = 5;
		}
		float checkRollProcUP = Vector3.Dot (transform.up, Vector3.up);
		if (checkRollProcUP > 0.99f) 
		{
			diceRolledValue = 3;
		}
		if (checkRollProcUP < -0.99f) 
		{
			diceRolledValue = 4;
		}
	}

	/// <summary>
	/// Called at the end of every turn: a 6 lets the same player throw again.
	/// </summary>
	public static void CheckForExtraThrow()
	{
		if (diceRolledValue == 6) 
		{
			extraThrow = true;
		} 
		else 
		{
			extraThrow = false;
		}
	}
}
