/*
 * Reads and writes the score profile as a single binary-serialized file under Unity's persistent
 * data folder. The full path is rebuilt whenever Path or FileName changes, and it is a plain
 * string join, so FileName has to begin with a separator. On Load, a missing file, a rejected type
 * or any deserialization error gives an empty profile. The next Save then writes that empty
 * profile to the same file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;


namespace spherequest.common.scoreboard
{
    public class ScoreBoardPersistence
    {
        private string path;
        private string fileName;
        private string fullPath;


        public ScoreBoardPersistence()
        {
            path = Application.persistentDataPath;
            fileName = "/gameData.dat";
            fullPath = path + fileName;
        }

        public string Path
        {
            get { return path; }
            set
            {
                path = value;
                fullPath = path + fileName;
            }
        }

        public string FileName
        {
            get { return fileName; }
            set
            {
                fileName = value;
                fullPath = path + fileName;
            }
        }

        public string FullPath
        {
            get { return fullPath; }
            // do not set from outside
        }

        public void Save(ScoreProfile scores)
        {
            Debug.Log("Saving game data to: " + FullPath);
            // saving
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file;
            if (!File.Exists(FullPath))
            {
                Debug.Log("Creating file: " + FullPath);
                file = File.Create(FullPath);
            }
            else
            {
                Debug.Log("Opening file file: " + FullPath);
                file = File.Open(FullPath, FileMode.Open);
            }

            // Writes the whole profile, with all three character lists, in one call.
            bf.Serialize(file, scores);
            file.Close();

            Debug.Log("Data successfully saved!");
        }



        public ScoreProfile Load()
        {
            Debug.Log("Loading game data from: " + FullPath);
            
            if (!File.Exists(FullPath)) {
                Debug.Log("File not found: " + FullPath);
                return new ScoreProfile();
            }

            BinaryFormatter formatter = new BinaryFormatter();
            // The binder checks every type the stream names before any object is built from it.
            formatter.Binder = new ScoreProfileBinder();
            FileStream fileStream = File.Open(FullPath, FileMode.Open);
            ScoreProfile scoreProfile;
            try {
                scoreProfile = (ScoreProfile)formatter.Deserialize(fileStream);
            }
            catch (TypeLoadException ex) {
                Debug.LogWarning("Typeload exception -> overwrite existing scoreboard data! "+ex.Message);
                scoreProfile = new ScoreProfile();
            }
            catch (System.Exception ex) {
                Debug.LogWarning("Typeload exception -> overwrite existing scoreboard data! "+ex.Message);
                scoreProfile = new ScoreProfile();
            }
            fileStream.Close();

            Debug.Log("Data successfully loaded!");
            // Falls back to an empty profile if the file deserialized to null.
            if (scoreProfile == null) {
                scoreProfile = new ScoreProfile();
            }
            return scoreProfile;
        }

        // only the score types may be read back from the save file
        private sealed class ScoreProfileBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the stream's type name and allows only the profile, scores, their list, the
            /// array a List&lt;Score&gt; keeps its items in, and DateTime. A name that fails to
            /// resolve gives null and is rejected too.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == typeof(ScoreProfile) || type == typeof(Score)
                    || type == typeof(List<Score>) || type == typeof(Score[])
                    || type == typeof(DateTime))
                {
                    return type;
                }
                throw new SerializationException("Type not allowed in game data: " + typeName);
            }
        }



    }
}
