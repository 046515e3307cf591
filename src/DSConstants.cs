/*
 * Holds crypt key settings and exposes one shared copy, loaded from Resources on first access.
 */
using UnityEngine;

public class DSConstants : ScriptableObject
{
    public byte[] cryptKey;
    public byte[] cryptIV;
    public string cryptKey2;

    public DSConstants()
    {
		
	}

    // BEGIN Singleton Pattern

    static DSConstants instance;
	
	public static DSConstants Instance
    {
        get
        {
            // A missing asset leaves instance null, so every later access tries the load again.
            if (instance == null)
            {
                instance = Resources.Load("DSConstants", typeof(DSConstants)) as DSConstants;
            }

            return instance;
        }
    }

    // END Singleton Pattern
}
