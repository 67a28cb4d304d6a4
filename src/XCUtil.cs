using System.IO;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;

/// <summary>
/// All helpers are static and need no component instance.
/// </summary>
public class XCUtil : MonoBehaviour
{
	// 2 개 벡터 사이의 각도를 가져 오기
    public static float Angle2D(Vector3 from, Vector3 to)
    {
        // Ignore z-axis
        to.z = 0;
        // Vector3 is passed by value, so zeroing z here leaves the caller's vectors unchanged.
        from.z = 0;
        float val = Vector3.Angle(from, to);
        // The result is signed, with counterclockwise positive. From (1,0) to (0,1) gives 90 and
        // the reverse gives -90. Mathf.Sign(0) is 1, so opposite vectors give 180.
        return val * Mathf.Sign(Vector3.Cross(from, to).z);
    }

    /// <summary>
    /// Returns an angle from 0 to 360 around Vector3.up. With fwd (0,0,1), target (1,0,0) gives 90
    /// and (-1,0,0) gives 270.
    /// </summary>
    public static float ContAngle(Vector3 fwd, Vector3 targetDir)
    {
        float angle = Vector3.Angle(fwd, targetDir);

        if (AngleDir(fwd, targetDir, Vector3.up) == -1)
        {
            angle = 360.0f - angle;
            // Values within 0.0001 of 360 are moved down by 360 so the result stays below 360.
            if (angle > 359.9999f)
            {
                angle -= 360.0f;
            }
            return angle;
        }
        return angle;
    }

    /// <summary>
    /// Returns 0 when the vectors are parallel or their cross product lies perpendicular to up.
    /// </summary>
    public static int AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        Vector3 perp = Vector3.Cross(fwd, targetDir);
        float dir = Vector3.Dot(perp, up);

        if (dir > 0.0)
        {
            return 1;
        }
        else if (dir < 0.0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 베 지 어 곡선을 그려 즉, 3 차원 베 지 어 곡선 배 4  뒤에서 두 개 컨트롤 점 좌표를 결정하는 데 사용됩니다
    /// </summary>
    public static Vector2 GetP1Position(Vector2 p0, Vector2 p3, float height)
    {
        // P3는 점 P0는 기준점, P1은 제어 점
        Vector2 vectorDown = p3 - p0;
        // For p0 (0,0), p3 (10,-10) and height 0.5: (3,-3) plus (0,-5) gives (3,-8). When p0 and
        // p3 have equal y, height has no effect.
        Vector2 P1 = p0 + (vectorDown * 0.3f) + new Vector2(0, vectorDown.y * height);
        return P1;
    }

    /// <summary>
    /// 두 컨트롤 포인트 좌표를 계산합니다. 당신이 점 P1, P2를 구하는 제어 점 P에 따라서
    /// </summary>
    public static Vector2 GetP2Position(Vector2 p0, Vector2 p3, float height)
    {
        // 원리는 P1의 X, Y의 계산 유사,하지만 사업부를 사용합니다.
        Vector2 vectorDown = p3 - p0;
        // With the same inputs: (7,-7) plus (0,-5) gives (7,-12).
        Vector2 P2 = p0 + (vectorDown * 0.7f) + new Vector2(0, vectorDown.y * height);
        return P2;
    }

    /// <summary>
    /// 4 개 제어 점 p0 ~ p3 로 구축 된 3 차 베 지 어 곡선의 t 위치를 구합니다.
    /// </summary>
    public static Vector2 BezierCurve(Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, float t)
    {
        // t = 0 gives p0 and t = 1 gives p3. Values outside 0 to 1 extrapolate.
        Vector2 P = p0 * Mathf.Pow((1 - t), 3) + 3 * p1 * t * (Mathf.Pow((1 - t), 2)) + 3 * p2 * Mathf.Pow(t, 2) * (1 - t) + p3 * Mathf.Pow(t, 3);

        return P;
    }

    /// <summary>
    /// 세 제어 점 p0, p1, p2 로 구축 된 2 차 베 지 어 곡선의 t 위치를 구합니다.
    /// </summary>
    public static Vector2 BezierCurve(Vector2 p0, Vector2 p1, Vector2 p2, float t)
    {
        // For example, t = 0.5 gives 0.25*p0 + 0.5*p1 + 0.25*p2.
        Vector2 P = Mathf.Pow((1 - t), 2) * p0 + 2 * t * (1 - t) * p1 + (Mathf.Pow(t, 2)) * p2;

        return P;
    }


	public static void SaveFileToPersistentDataPath<T>(string fileName, T source) 
	{
		// The content is XML even though the extension is .txt.
		string fullPath = Application.persistentDataPath + "/" + fileName + ".txt";
		
		XmlSerializer XmlSerial = new XmlSerializer(typeof(T));
		// FileMode.Create overwrites any existing file with the same name.
		FileStream FileStream = new FileStream(fullPath, FileMode.Create);
		XmlTextWriter xmlTextWriter = new XmlTextWriter(FileStream, System.Text.Encoding.UTF8);
		XmlSerial.Serialize(xmlTextWriter, source);
		FileStream.Close();
	}
	public static T LoadFileFromPersistentDataPath<T>(string fileName)
	{
		string fullPath = Application.persistentDataPath + "/" + fileName + ".txt";
		// A missing file returns default(T), which is null for reference types.
		if(File.Exists(fullPath) == false)
			return default(T);
		
		byte[] bytes = File.ReadAllBytes(fullPath);
		return LoadFileFromBinary<T>(bytes);
	}
	public static void RemoveFileinPersistentDataPath(string fileName)
	{
		string fullPath = Application.persistentDataPath + "/" + fileName + ".txt";
		if(File.Exists(fullPath) == false)
			return ;
		File.Delete(fullPath);
	}
	public static void SaveFileToResourcePath<T>(string dirName, string fileName, T source)
	{
		// Application.dataPath points at the project Assets folder only in the Editor.
		string fullPath = Application.dataPath + "/Resources/" + dirName + "/" + fileName + ".txt";
		
		XmlSerializer XmlSerial = new XmlSerializer(typeof(T));
		FileStream FileStream = new FileStream(fullPath, FileMode.Create);
		XmlTextWriter xmlTextWriter = new XmlTextWriter(FileStream, System.Text.Encoding.UTF8);
		XmlSerial.Serialize(xmlTextWriter, source);
		FileStream.Close();
	}
	
	public static T LoadFileFromResourcePath<T>(string dirName, string fileName)
	{
		// Resources paths are relative and carry no extension, matching the .txt written above.
		TextAsset textAsset = Resources.Load<TextAsset>(dirName + "/" + fileName);
		return LoadFileFromResourcePath<T>(textAsset);
	}
	
	public static T LoadFileFromResourcePath<T>(TextAsset textAsset)
	{
		if(textAsset == null)
			return default(T);
		return LoadFileFromBinary<T>(textAsset.bytes);
	}
	
	public static T LoadFileFromBinary<T>(byte[] bytes)
	{
		XmlSerializer XmlSerial = new XmlSerializer(typeof(T));
		MemoryStream memoryStream = new MemoryStream(bytes);
		XmlReaderSettings readerSettings = new XmlReaderSettings();
		// With no resolver, references to external resources in the document are not fetched.
		readerSettings.XmlResolver = null;
		XmlReader xmlReader = XmlReader.Create(memoryStream, readerSettings);
		// Deserialize throws InvalidOperationException on malformed XML or a root element that
		// does not match T.
		T tempValue = (T)XmlSerial.Deserialize(xmlReader);
		xmlReader.Close();
		memoryStream.Close();
		return tempValue;
	}
}
