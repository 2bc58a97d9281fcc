using UnityEngine;
using System.Xml;
using System.IO;

public class ProfilerPreload : ProfilerData
{
	//Вызывается при загрузке проигрывателя
	public static void FirstLoad()
	{
		Refresh();
		try
		{
			LoadFile();
		}
		catch(System.Exception e)
		{
			Debug.LogError("Error load=" + e.Message + "|OnMethod=" + e.TargetSite); 
			CreateHeaderFile();
		}
		
	}
	
	static void LoadFile()
	{
		headerDoc.Load(GetSavePath(ProfilerConstants.fileName));
		XmlElement _currentNode = (XmlElement)headerDoc.FirstChild;
		selectProfile = _currentNode.GetAttribute(ProfilerConstants.selectPlayer_AttributeName);
		try
		{
			playerDoc.Load(GetSavePath(selectProfile));
		}
		catch 
		{
		}
	}
	
	//Создаёт основной файл для сохранений
	//данный файл не хранит информацию о прогрессе
	//он хранит имя профайла испоьзующегося в данный момент, и имена всех профайлов
	public static void CreateHeaderFile()
	{
		Directory.CreateDirectory(path);
		Refresh();
		headerDoc = new XmlDocument();
		XmlElement _newNode = headerDoc.CreateElement(ProfilerConstants.generalNodeName);
		_newNode.SetAttribute(ProfilerConstants.selectPlayer_AttributeName, string.Empty);
		headerDoc.AppendChild(_newNode);
		headerDoc.Save(GetSavePath(ProfilerConstants.fileName));
	}
	
	static void Refresh()
	{
		headerDoc = new XmlDocument();
		playerDoc = new XmlDocument();
		selectProfile = string.Empty;
	}
}
