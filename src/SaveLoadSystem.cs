/*
 * Keeps GameData in GameData.dat under Application.persistentDataPath, using BinaryFormatter. Save
 * creates or overwrites that file. Load swaps in a new object through the ref parameter when the
 * file exists. When it does not exist, Load fills defaults into the passed object, which must
 * already exist, with 200 empty level slots. Reading goes through SaveDataBinder, which resolves
 * only types it accepts and makes Deserialize throw on any other.
 */
using System;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public static class SaveLoadSystem
{
	public static void Save(GameData gamedata)
	{
        FileStream file = File.Create(Application.persistentDataPath + "/GameData.dat");
        BinaryFormatter bf = new BinaryFormatter();

        bf.Serialize(file, gamedata);
        file.Close();
    }

    public static void Load(ref GameData gamedata)
    {
        if (File.Exists(Application.persistentDataPath + "/GameData.dat"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/GameData.dat", FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            // A refused type throws SerializationException out of Deserialize, and the finally
            // block still closes the file.
            bf.Binder = new SaveDataBinder();
            try
            {
                gamedata = (GameData) bf.Deserialize(file);
            }
            finally
            {
                // Closed even when the data is refused, so a later save can replace the file.
                file.Close();
            }
        }
        else
        {
            gamedata.extraStars = 0;
            gamedata.levelSvs = new LevelSaveData[200];
            gamedata.pro = 0;
        }
	}

    sealed class SaveDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve, and IsAllowed then refuses
            // it.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (!IsAllowed(type))
            {
                throw new SerializationException("Unexpected type in save data: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Example: List&lt;LevelSaveData&gt; passes because its argument comes from the GameData
        /// assembly and List is in System.Collections.Generic within the core library.
        /// Dictionary&lt;string, Action&gt; fails because Action is a delegate. Arrays are judged
        /// by their element type.
        /// </summary>
        static bool IsAllowed(Type type)
        {
            if (type == null)
                return false;
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (typeof(Delegate).IsAssignableFrom(type))
                return false;
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                        return false;
                }
            }
            if (type.Assembly == typeof(GameData).Assembly)
                return true;
            if (type.Assembly != typeof(object).Assembly)
                return false;
            return type.IsPrimitive
                || type.IsEnum
                || type == typeof(string)
                || type == typeof(decimal)
                || type == typeof(DateTime)
                || type == typeof(TimeSpan)
                || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                || type.Namespace == "System.Collections.Generic";
        }
    }

}
