/*
 * Saves and loads SaveData as a BinaryFormatter stream in a file named saveData under
 * persistentDataPath, with the bytes XORed against a repeating 10-byte key. Load accepts only the
 * SaveData type through SaveDataBinder. If loading throws for any reason, Awake writes fresh
 * default data. Other code reads and changes the static saveData directly and calls Save to
 * persist it.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class SaveData {
    //saving
    public static int currentVersion = 0;
    /// <summary>
    /// Stamped with currentVersion on every Save; currentVersion is static, so it is not
    /// serialized.
    /// </summary>
    public int version = 0;

    public bool seenTutorial = false;
    /// <summary>
    /// A new save starts with 5 shots.
    /// </summary>
    public int shots = 5;
}

public class SaveDataController : MonoBehaviour {
    public static SaveData saveData;
    private static string saveDataPath;

    static byte[] xorKey = new byte[10] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
    void Awake() {
        saveDataPath = Application.persistentDataPath + "/saveData";
        // Any exception while loading, such as a missing file, a changed key or a foreign type, is
        // replaced by new default data.
        try {
            Load();
        } catch {
            WriteNewSaveData();
        }
    }

    public static void WriteNewSaveData() {
        saveData = new SaveData();
        Save();
    }

    private static void Load() {
        MemoryStream memoryStream = null;
        try {
            memoryStream = new MemoryStream(XOR(File.ReadAllBytes(saveDataPath)));
            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Binder = new SaveDataBinder();
            saveData = (SaveData)bFormatter.Deserialize(memoryStream);
        } finally {
            if (memoryStream != null)
                memoryStream.Close();
            // A save whose version differs from currentVersion is written back right away with the
            // current version.
            if (SaveData.currentVersion != saveData.version) { Save(); }
        }
    }

    public static void Save() {
        FileStream fileStream = null;
        MemoryStream memoryStream = null;
        try {
            // FileMode.Create truncates an existing file, so a failed write would leave a partial
            // file.
            fileStream = new FileStream(saveDataPath, FileMode.Create, FileAccess.Write);
            memoryStream = new MemoryStream();
            BinaryFormatter bFormatter = new BinaryFormatter();
            saveData.version = SaveData.currentVersion;
            bFormatter.Serialize(memoryStream, saveData);
            byte[] data = XOR(memoryStream.ToArray());
            fileStream.Write(data, 0, data.Length);
        } catch { if (fileStream != null) { fileStream.Close(); File.Delete(saveDataPath); } return; } finally {
            if (fileStream != null)
                fileStream.Close();
            if (memoryStream != null)
                memoryStream.Close();
        }
    }

    /// <summary>
    /// XORs the buffer in place and returns the same array. Applying it twice restores the input,
    /// so Save and Load share it.
    /// </summary>
    private static byte[] XOR(byte[] buffer) {
        for (int i = 0; i < buffer.Length; i++) {
            // The key repeats every 10 bytes, e.g. byte 13 uses xorKey[3].
            buffer[i] ^= xorKey[i % 10];
        }
        return buffer;
    }

    private sealed class SaveDataBinder : SerializationBinder {
        public override System.Type BindToType(string assemblyName, string typeName) {
            // Any type other than SaveData throws, and Awake's catch then resets the data.
            if (typeName == typeof(SaveData).FullName) {
                return typeof(SaveData);
            }
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }
}
