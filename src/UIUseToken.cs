/*
 * Holds gacha draw settings in static fields so other screens can share them: the draw type, token
 * counts and a multiplier. It also keeps scene references for sounds, labels and token objects.
 * The entry screen writes type and numTokens before a draw, and the result movie reads type.
 */
using Newtonsoft.Json.Linq;
using DS_ServerClient.CSPacket;
using DS_ServerClient.SCPacket;
using UnityEngine;

public class UIUseToken : MonoBehaviour {
	public AudioClip startSound; 
	public UILabel petCountLabel;
	public MovieController bgWorld;
	public GameObject token1;
	public GameObject token2;
    public GameObject token3;
    public GameObject token4;
    public GameObject token5;
    public GameObject token6;
    public GameObject token7;

    public UILabel desc;
	public UILabel startButtonLabel;
	public UIButton startButton;

	public enum Type {
		NORMAL,
		PRIMIUM
	}
	/// <summary>
	/// The entry screen sets NORMAL for adventure-point draws and PRIMIUM for all others. The
	/// result movie plays its normal result sound only for NORMAL.
	/// </summary>
	public static Type type = Type.NORMAL;
	public static int tokenTableID;
    
    public static int Tokeinmultiple = 1;
    /// <summary>
    /// The entry screen overwrites this with 7 whenever a draw starts.
    /// </summary>
    public static int numTokens = 4;
    public static int numTokensMin = 4;

	public static bool bRunAfreecaResult = false;
	
	public static UIUseToken Instance;
   
    public float volume = 1f;
    public float pitch = 1f;

    private void Awake() {
    }

	private void OnEnable() {
	}

	private void OnDisable() {

	}
	
	private void UpdateUI() {
    }

	private void OnStartButtonClicked(GameObject source) {
	}

	private void OnStartButtonClicked_Afreeca() {
	}
}
