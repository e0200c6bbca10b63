using UnityEngine;
using System.IO;
using System.Text;
using System.Collections;

/**
 * A class that handles saving and retrieving single data to client's memory. 
 */
public class PermanentData
{
    private const string FILENAME = "saved.dat"; //Name of the file that PermanentData will write to.
    private const string PAIR_SEPARATOR = ";";
    private const string PARAM_SEPARATOR = ":";

    private readonly string FILEPATH; //Path of file to save to and retrieve from.
    private Hashtable hashtable; //For in-memory data.
    private string inputContent = string.Empty; //Stores raw content of the file.
    private bool isTableModified;  
    private bool isFileUnread; //The file exists but could not be read, so saving must not replace it.
    

    private PermanentData()
    {
        hashtable = new Hashtable();
        FILEPATH = string.Format("{0}/{1}", Application.persistentDataPath, FILENAME);
        Debug.Log(FILEPATH);

        //Read form file.
        ReadFile();
    }

    private static PermanentData instance = null;
    /**
     * This class is based on singleton pattern.
     */
    public static PermanentData GetInstance()
    {
        // The file is read only on the first call.
        if(instance == null)
        {
            instance = new PermanentData();
        }
        return instance;
    }

    /**
     * This function gets content from the file and saves it into inputContent variable.
     */
    private void ReadFile()
    {
        StreamReader sr = null;
        try
        {
            if (!File.Exists(FILEPATH))
            {
                Debug.Log("File: " + FILENAME + " not found.");
                // An empty file is created so the reader below has something to open. Empty
                // content yields no pairs.
                File.Create(FILEPATH).Close();
            }
            //Read data from file.
            using (sr = new StreamReader(FILEPATH))
            {
                //Save the raw content to variable.
                inputContent = sr.ReadToEnd(); 
            }

            //Parse raw data in file.
            ParseContent();
        }
        catch (IOException ioe)
        {
            Debug.Log(ioe.StackTrace);
            isFileUnread = File.Exists(FILEPATH);
        }
    }


    /**
     * This function parse saved content in File and store it into Hashtable.  
     */
    private void ParseContent()
    {
        //Split key-value pairs.
        string[] pairs = inputContent.Split(new string[]{ PAIR_SEPARATOR }, System.StringSplitOptions.RemoveEmptyEntries);

        //Split each key-value pair to get key and value.
        foreach (string s in pairs)
        {
            string[] p = s.Split(new string[]{ PARAM_SEPARATOR }, System.StringSplitOptions.None);

            // Entries that do not split into exactly key, value and type are skipped, so the rest
            // of the file still loads.
            if(p.Length != 3){
                Debug.Log("There is an error with a key-value pair in file.");
                continue;
            }

            // Only these four type names are read back. Entries of any other type are still
            // written by SaveData but dropped here.
            switch (p[2])
            {
                case "System.Int32":
                    // Passing true means a key that appears twice in the file keeps its later
                    // value. Loading also marks the table as modified.
                    this.SetValue(p[0], int.Parse(p[1]), true);
                    break;
                case "System.String":
                    this.SetValue(p[0], p[1], true);
                    break;
                case "System.Single":
                    this.SetValue(p[0], float.Parse(p[1]), true);
                    break;
                case "System.Boolean":
                    this.SetValue(p[0], bool.Parse(p[1]), true);
                    break;
                default:
                    break;
            }
        }
    }


    /**
     * This function sets value to a key pair. If key does not exist then it is created. If it does then the value of the key is changed as long as changeIfExists is true.  
     */
    public void SetValue(string key, object val, bool changeIfExists=true)
    {
        if (hashtable.ContainsKey(key))
        {
            // With changeIfExists false the old value stays, but the table is still marked as
            // modified.
            if (changeIfExists)
            {
                hashtable[key] = val;
            }
        }
        else
        {
            hashtable.Add(key, val);
        }

        //Data has been modified.
        isTableModified = true;
    }


    /**
     * This function returns value of an integer key.  
     */
    public int GetIntegerValue(string key, int defaultVal)
    {
        if (!hashtable.ContainsKey(key))
        {
            return defaultVal;
        }
        // Values are stored as objects and read back through ToString, so an int can be read as a
        // float. A stored text that is not a number throws FormatException here.
        return int.Parse(hashtable[key].ToString());
    }


    /**
     * This function returns value of a float key.  
     */
    public float GetFloatValue(string key, float defaultVal)
    {
        if (!hashtable.ContainsKey(key))
        {
            return defaultVal;
        }
        return float.Parse(hashtable[key].ToString());
    }


    /**
     * This function returns value of a boolean key.  
     */
    public bool GetBooleanValue(string key, bool defaultVal)
    {
        if (!hashtable.ContainsKey(key))
        {
            return defaultVal;
        }
        return bool.Parse(hashtable[key].ToString());
    }


    /**
     * This function returns value of a string key.  
     */
    public string GetStringValue(string key, string defaultVal)
    {
        if (!hashtable.ContainsKey(key))
        {
            return defaultVal;
        }
        return hashtable[key].ToString();
    }


    /**
     * This function deletes a key in the Hashtable.  
     */
    public void Delete(string key)
    {
        this.hashtable.Remove(key);
    }


    /**
     * This function deletes all keys in the Hashtable.
     */
    public void DeleteAll()
    {
        this.hashtable.Clear();
    }


    /**
     * This function saves all keys in the Hashtable into File.
     */
    public void SaveData()
    {
        // Nothing is written unless SetValue has been called, either by the caller or by loading,
        // nor over a file that could not be read.
        if (isTableModified && !isFileUnread)
        {
            //Build new save data.
            StringBuilder sb = new StringBuilder();
            IDictionaryEnumerator kvs = this.hashtable.GetEnumerator();
            while (kvs.MoveNext())
            {
                // Each entry is written as key:value:type; so an int 3 under "lives" becomes
                // "lives:3:System.Int32;". Keys and text values must not contain ":" or ";", or
                // the entry will not split back into three parts on load.
                sb.Append(string.Format("{1}{0}{2}{0}{3}{4}", PARAM_SEPARATOR, kvs.Key.ToString(), kvs.Value, kvs.Value.GetType(), PAIR_SEPARATOR));
            }

            //Remove old save file.
            if (File.Exists(FILEPATH))
            {
                // The whole file is replaced with the current contents of the table.
                File.Delete(FILEPATH);
            }

            //Save new save data.
            using (StreamWriter sw = File.CreateText(FILEPATH))
            {
                sw.WriteLine(sb.ToString());
            }
        }
    }
}
