/*
 * Writes a text file under Application.persistentDataPath, reads it back and logs each JSON token
 * in it. Start writes the StringWriter's current text, replacing any existing file, and loads it
 * with LoadFile. A JsonTextReader then logs each token's type and value, or only the type for
 * tokens without a value, such as object starts.
 */
using UnityEngine;
using Newtonsoft.Json;
using System.IO;
using System.Text;

public class CustomJsonController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StringBuilder sb = new StringBuilder ();
		StringWriter sw = new StringWriter (sb);

		using (JsonWriter writer = new JsonTextWriter(sw))
		{
			CreateFile(Application.persistentDataPath, "FileName.txt",sw.ToString(),true);
			string filestr=LoadFile(Application.persistentDataPath, "FileName.txt");

			JsonTextReader reader = new JsonTextReader(new StringReader(filestr));
			while (reader.Read())
			{
				if (reader.Value != null)
				{
					Debug.Log(reader.TokenType + ": " + reader.Value);
				}
				else
				{
					Debug.Log(reader.TokenType);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	void CreateFile(string path,string name,string info,bool replace=false)
	{
		StreamWriter sw;
		FileInfo file = new FileInfo(path + "//"+ name);
		
		// A missing file is created. An existing file is deleted and recreated when replace is
		// true, and otherwise appended to, so info is added as a new line.
		if(!file.Exists)
		{
			sw = file.CreateText();
		}
		else
		{
			if (replace)
			{
				file.Delete();
				sw = file.CreateText();
			}
			else
			{
				sw = file.AppendText();
			}
		}
	
		sw.WriteLine(info);
		
		sw.Close();
		sw.Dispose();
	}
	
	
	
	string LoadFile(string path,string name)
	{
		StreamReader sr = null;
		try{
			sr = File.OpenText(path+"//"+ name);
		}
		catch(System.Exception)
		{
			// Any failure to open, such as a missing file, returns null instead of throwing.
			return null;
		}
		string info = sr.ReadToEnd();
		sr.Close();
		sr.Dispose();
		return info;
	}
}
