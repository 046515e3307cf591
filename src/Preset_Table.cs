/*
 * Loads preset rows from a table resource into rowsByNAME, keyed by each row's NAME, and keeps the
 * first row for each name. Create builds a Preset_Data for each row through its Load method before
 * checking the key. The many SelectBy methods share one pattern. Each walks every stored row,
 * compares one field, or one fixed slot of the ACC, PET or POTION collections, against the
 * argument, and returns a new list of matches that is empty when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class Preset_Table
{
	/// <summary>
	/// Keys come straight from Preset_Data.NAME as loaded, so lookups must use whatever casing Load
	/// produced.
	/// </summary>
	public Dictionary<string, Preset_Data> rowsByNAME = new Dictionary<string, Preset_Data>();

	// constructor.
	public Preset_Table()
	{
	}

	//load file.
	public static Preset_Table Create(string tableName)
	{
		Preset_Table table = new Preset_Table();
		// A resource of another type makes the as cast yield null, and the first GetNumRows call
		// then throws.
		DSTable tb = ResourceMgr.Instance.LoadData(tableName, ResourceType.TABLE) as DSTable;
		for(int row = 0 ; row < tb.GetNumRows() ; row++)
		{
			Preset_Data data = new Preset_Data();
			// Load runs before the duplicate check, so rows that are later skipped are still read
			// in full.
			data.Load(tb, row);

			// A second row with the same NAME is dropped without notice, and the earliest row in
			// the table wins.
			if(table.rowsByNAME.ContainsKey(data.NAME))
				continue;

			table.rowsByNAME.Add(data.NAME, data);
		}

		return table;
	}

	public List<Preset_Data> SelectByID(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		// The loop uses only each pair's Value, because the field being matched is not the key.
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// ID is not the key here, so several presets can share an ID and all of them are
			// returned.
			if((int)ele.Value.ID == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByNAME(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// This returns at most one row while the stored NAME fields stay as loaded, because
			// each key equals its row's NAME.
			if(ele.Value.NAME == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPC_LEVEL(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// Integer fields are cast to int before comparing, so the argument is matched against
			// the plain numeric value.
			if((int)ele.Value.PC_LEVEL == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByRUBIT(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.RUBIT == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByMAGICSTONE(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.MAGICSTONE == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByMAIN(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// MAIN and the other equipment fields are strings compared ordinally with case
			// significant. A null argument matches rows whose field is null.
			if(ele.Value.MAIN == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByMAIN_REFINE(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// Refine values are matched exactly, with no range form, so finding several refine
			// values takes one call for each value.
			if((int)ele.Value.MAIN_REFINE == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectBySUB(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.SUB == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectBySUB_REFINE(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.SUB_REFINE == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByCHEST(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.CHEST == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByCHEST_REFINE(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.CHEST_REFINE == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByLEG(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.LEG == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByLEG_REFINE(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.LEG_REFINE == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET1_LEVEL(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// The PETn_LEVEL methods read separate scalar fields, while the PETn methods further
			// down read numbered slots of the PET collection.
			if((int)ele.Value.PET1_LEVEL == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET2_LEVEL(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.PET2_LEVEL == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET3_LEVEL(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.PET3_LEVEL == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET4_LEVEL(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.PET4_LEVEL == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET5_LEVEL(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.PET5_LEVEL == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET6_LEVEL(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.PET6_LEVEL == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPOTION1_NUM(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// The POTIONn_NUM fields are separate scalar integers matched exactly, unlike the
			// POTION slots compared further down.
			if((int)ele.Value.POTION1_NUM == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPOTION2_NUM(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.POTION2_NUM == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPOTION3_NUM(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.POTION3_NUM == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPOTION4_NUM(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.POTION4_NUM == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPOTION5_NUM(int val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if((int)ele.Value.POTION5_NUM == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByACC1(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// Method names count from 1 but the slot index counts from 0: SelectByACC1 reads
			// ACC[0] and SelectByACC2 reads ACC[1].
			if(ele.Value.ACC[0] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByACC2(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.ACC[1] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET1(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// SelectByPET1 through SelectByPET6 map to PET[0] through PET[5]. The indexer is read
			// on every stored row, so each row's PET needs a slot at the requested index.
			if(ele.Value.PET[0] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET2(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.PET[1] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET3(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.PET[2] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET4(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.PET[3] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET5(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.PET[4] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPET6(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// Index 5 is the sixth slot, the highest PET slot any method here reads.
			if(ele.Value.PET[5] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPOTION1(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// POTION slots follow the same shift, from SelectByPOTION1 reading POTION[0] up to
			// SelectByPOTION5 reading POTION[4].
			if(ele.Value.POTION[0] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPOTION2(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.POTION[1] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPOTION3(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.POTION[2] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPOTION4(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			if(ele.Value.POTION[3] == val)
				result.Add(ele.Value);
		}
		return result;
	}

	public List<Preset_Data> SelectByPOTION5(string val)
	{
		List<Preset_Data> result = new List<Preset_Data>();
		foreach(KeyValuePair<string, Preset_Data> ele in rowsByNAME)
		{
			// Like every SelectBy method here, this scans all rows and returns an empty list,
			// never null, when nothing matches.
			if(ele.Value.POTION[4] == val)
				result.Add(ele.Value);
		}
		return result;
	}
}
