using System.Xml;
using System.IO;
using UnityEngine;

public class ProfilerSystems : ProfilerData
{
    /// <summary>
    /// True, если есть профиль, False если нету.
    /// </summary>
    public static bool HasProfiles()
    {
        if (GetProfileCount() > 0)
            return true;

        return false;
    }

    /// <summary>
    /// Получить количество сохраненных профилей.
    /// </summary>
	public static int GetProfileCount()
	{
        return headerDoc.FirstChild.ChildNodes.Count;
    }

    /// <summary>
    /// Проверить, есть ли профиль с определенным именем.
    /// </summary>
	public static bool IsExsistProfile(string name)
	{
        XmlNodeList profiles = headerDoc.FirstChild.ChildNodes;
        for (int i = 0; i < profiles.Count; i++) 
        {
            if (profiles[i].InnerText == name)    
                return true;                  
        }
		return false;
	}

    /// <summary>
    /// Загружает массив имен профилей.
    /// </summary>
	public static void SetProfileNames(ref string[] names)
	{
		XmlNodeList profiles = headerDoc.FirstChild.ChildNodes;
		for (int i = 0; i < profiles.Count; i++) 
		{
            names[i] = profiles[i].InnerText;
		}
	}

    /// <summary>
    /// Выбрать профиль по имени.
    /// </summary>
	public static void SetSelectProfile(string name)
	{
        selectProfile = name;
        XmlElement _generalNode = (XmlElement)headerDoc.FirstChild;
        _generalNode.SetAttribute(ProfilerConstants.selectPlayer_AttributeName, name);
        headerDoc.Save(GetSavePath(ProfilerConstants.fileName));
	}
	
    /// <summary>
    /// Выбрать первый попавшийся профиль, если есть. В противном случае только обновляем header.
    /// </summary>
    public static void SetSelectProfile()
    {
        if (HasProfiles())
            SetSelectProfile(headerDoc.FirstChild.FirstChild.InnerText);
        else
            SetSelectProfile(string.Empty);
    }
	
    /// <summary>
    /// Получить предок выбранного профиля.
    /// </summary>
    public static XmlNode GetNodeOfSelectProfile()
    {
        return playerDoc.FirstChild;
    }

    /// <summary>
    /// Удаляет текущий профиль.
    /// </summary>
    public static void DeleteCurrentProfile()
    {
        XmlNodeList profileNames = headerDoc.FirstChild.ChildNodes;
        for (int i = 0; i < profileNames.Count; i++)
        {
            if (profileNames[i].InnerText == selectProfile)
            {
                headerDoc.FirstChild.RemoveChild(profileNames[i]);
                break;
            }
        }

        File.Delete(GetSavePath(selectProfile));
    }
}
