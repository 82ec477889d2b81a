using UnityEngine;

public class ObjectBase : InteractableObjectWithParameters
{
	/// <summary>
	/// Id of this instance, which is the name of its game object.
	/// </summary>
	public string GetId()
	{
		return name;
	}

	public virtual void SetId(string id)
	{
		if (id.Contains("(") && id.Contains(")"))
		{
			Debug.Log(">>> " + id);
			int i1 = id.IndexOf ("(") - 1;
			int i2 = id.IndexOf (")") + 1;
			id = id.Remove (i1, i2 - i1);
		}

		name = id;
	}

	/// <summary>
	/// Save path represents the hierarchy between this object and its nearest parent object:
	/// names of intermediate transforms separated by "/", prefixed with "(id)" of that parent object if there is one.
	/// </summary>
	public string GetSavePath()
	{
		string path = "";

		for (Transform t = transform.parent; t != null; t = t.parent)
		{
			ObjectBase o = t.GetComponent<ObjectBase>();
			if (o != null)
			{
				path = "(" + o.GetId () + ")" + path;
				break;
			}
			else
			{
				path = "/" + t.name + path;
			}
		}

		if (path.StartsWith ("/"))
			path = path.Substring (1, path.Length - 1);

		return path;
	}
}
