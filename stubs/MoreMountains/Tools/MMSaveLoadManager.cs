// Stand-in for MoreMountains.Tools (MMSaveLoadManager and its save methods), not that library.
// Files go to <persistentDataPath>/<base folder>/<folder>/<file>. The "binary" format is a type
// header followed by JSON of the object's public fields (BinaryFormatter is gone from .NET);
// like BinaryFormatter, a load gives back the type that was saved.
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

namespace MoreMountains.Tools
{
    public interface IMMSaveLoadManagerMethod
    {
        void Save(object objectToSave, FileStream saveFile);
        object Load(Type objectType, FileStream saveFile);
    }

    public static class MMSaveLoadManager
    {
        // the base folder that the project's own data paths use
        const string _baseFolderName = "ClunkyData";

        public static IMMSaveLoadManagerMethod saveLoadMethod = new MMSaveLoadManagerMethodBinary();

        static string DetermineSavePath(string folderName)
        {
            return Path.Combine(Application.persistentDataPath, _baseFolderName, folderName);
        }

        public static void Save(object saveObject, string fileName, string foldername)
        {
            string savePath = DetermineSavePath(foldername);
            Directory.CreateDirectory(savePath);
            using (FileStream saveFile = File.Open(Path.Combine(savePath, fileName), FileMode.Create))
            {
                saveLoadMethod.Save(saveObject, saveFile);
            }
        }

        public static object Load(Type objectType, string fileName, string foldername)
        {
            string saveFileName = Path.Combine(DetermineSavePath(foldername), fileName);
            if (!File.Exists(saveFileName)) return null;
            using (FileStream saveFile = File.Open(saveFileName, FileMode.Open))
            {
                try
                {
                    return saveLoadMethod.Load(objectType, saveFile);
                }
                catch (Exception e) when (e is JsonException || e is CryptographicException || e is IOException || e is NotSupportedException || e is InvalidOperationException || e is ArgumentException)
                {
                    Debug.LogWarning("MMSaveLoadManager: could not load " + saveFileName + ": " + e.Message);
                    return null;
                }
            }
        }

        public static void DeleteSave(string fileName, string folderName)
        {
            string path = Path.Combine(DetermineSavePath(folderName), fileName);
            if (File.Exists(path)) File.Delete(path);
        }

        public static void DeleteSaveFolder(string folderName)
        {
            string path = DetermineSavePath(folderName);
            if (Directory.Exists(path)) Directory.Delete(path, true);
        }
    }

    // Shared by the save methods: type name, then the object as JSON (public fields only, as Unity serializes).
    static class MMSaveFormat
    {
        static readonly JsonSerializerOptions _options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                var member = info.Properties[i].AttributeProvider;
                if (member is PropertyInfo || (member is FieldInfo f && f.IsNotSerialized)) info.Properties.RemoveAt(i);
            }
        }

        public static void Write(object value, Stream stream)
        {
            // This accepts any object and leaves out private fields. BinaryFormatter also saves
            // private fields, and it throws on a type that is not marked [Serializable].
            Type type = value == null ? typeof(object) : value.GetType();
            var writer = new BinaryWriter(stream);
            writer.Write(type.FullName + ", " + type.Assembly.GetName().Name);
            writer.Write(JsonSerializer.SerializeToUtf8Bytes(value, type, _options));
            writer.Flush();
        }

        public static object Read(Type objectType, Stream stream)
        {
            var reader = new BinaryReader(stream);
            // A saved type name that no longer resolves falls back to objectType here.
            // BinaryFormatter throws in that case.
            Type stored = Type.GetType(reader.ReadString(), false) ?? objectType;
            byte[] json = reader.ReadBytes((int)(stream.Length - stream.Position));
            return JsonSerializer.Deserialize(json, stored, _options);
        }
    }

    public class MMSaveLoadManagerMethodBinary : IMMSaveLoadManagerMethod
    {
        public void Save(object objectToSave, FileStream saveFile)
        {
            MMSaveFormat.Write(objectToSave, saveFile);
        }

        public object Load(Type objectType, FileStream saveFile)
        {
            return MMSaveFormat.Read(objectType, saveFile);
        }
    }

    public abstract class MMSaveLoadManagerEncrypter
    {
        public string Key = "yourDefaultKey";

        // AES-256-CBC; key and IV come from Key and a random salt kept at the head of the file.
        protected virtual void Encrypt(Stream inputStream, Stream outputStream, string sKey)
        {
            // Each file gets its own random salt, written ahead of the ciphertext. The library
            // instead derives key and IV from Key with one fixed salt text and stores no salt in
            // the file.
            byte[] salt = RandomNumberGenerator.GetBytes(16);
            outputStream.Write(salt, 0, salt.Length);
            using (Aes aes = CreateAes(sKey, salt))
            using (var crypto = new CryptoStream(outputStream, aes.CreateEncryptor(), CryptoStreamMode.Write, true))
            {
                inputStream.CopyTo(crypto);
            }
        }

        protected virtual void Decrypt(Stream inputStream, Stream outputStream, string sKey)
        {
            byte[] salt = new byte[16];
            if (inputStream.Read(salt, 0, 16) != 16) throw new CryptographicException("truncated save file");
            using (Aes aes = CreateAes(sKey, salt))
            using (var crypto = new CryptoStream(inputStream, aes.CreateDecryptor(), CryptoStreamMode.Read, true))
            {
                crypto.CopyTo(outputStream);
            }
        }

        static Aes CreateAes(string sKey, byte[] salt)
        {
            byte[] bytes = Rfc2898DeriveBytes.Pbkdf2(sKey ?? "", salt, 10000, HashAlgorithmName.SHA256, 48);
            Aes aes = Aes.Create();
            aes.Key = bytes[..32];
            aes.IV = bytes[32..];
            return aes;
        }
    }

    public class MMSaveLoadManagerMethodBinaryEncrypted : MMSaveLoadManagerEncrypter, IMMSaveLoadManagerMethod
    {
        public void Save(object objectToSave, FileStream saveFile)
        {
            using (var plain = new MemoryStream())
            {
                MMSaveFormat.Write(objectToSave, plain);
                plain.Position = 0;
                Encrypt(plain, saveFile, Key);
            }
        }

        public object Load(Type objectType, FileStream saveFile)
        {
            using (var plain = new MemoryStream())
            {
                Decrypt(saveFile, plain, Key);
                plain.Position = 0;
                return MMSaveFormat.Read(objectType, plain);
            }
        }
    }
}
