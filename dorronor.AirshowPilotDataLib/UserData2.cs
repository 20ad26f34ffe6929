/*
 * Holds a user's name and number and saves or loads them as a binary file, with loading limited to
 * the UserData2 type.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


namespace dorronor.AirshowPilotDataLib
{
    [Serializable]
    public class UserData2
    {
        #region private Felder
        private string name;
        private int nr;
        #endregion

        #region ctor.
        public UserData2(string pName, int pNr)
        {
            Name = pName;
            Nr = pNr;
        }
        #endregion

        #region restricted deserialization:
        sealed class UserDataBinder : SerializationBinder
        {
            /// <summary>
            /// Only the exact full name of UserData2 is accepted. The assembly name is not checked,
            /// and any other type in the stream stops deserialization with a
            /// SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(UserData2).FullName)
                    return typeof(UserData2);
                throw new SerializationException("Unexpected type in user data: " + typeName);
            }
        }
        #endregion

        #region static helper functions:
        /// <summary>
        /// Returns null when the file does not exist or when the stream holds something other than
        /// UserData2. Read and deserialization errors are passed on to the caller, and the stream
        /// is closed in every case.
        /// </summary>
        public static UserData2 LoadUserData(string pFileName)
        {
            FileStream strm = null;
            UserData2 result = null;
            try
            {
                if (File.Exists(pFileName))
                {
                    strm = new FileStream(pFileName, FileMode.Open, FileAccess.Read);
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new UserDataBinder();
                    object obj = bf.Deserialize(strm);
                    result = obj as UserData2;
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (strm != null)
                    strm.Close();
            }
            return result;
        }
        public static void SaveUserData(string pFileName, UserData2 pUserData)
        {
            // A null object writes nothing and leaves any existing file untouched.
            if (pUserData == null)
                return;
            FileStream strm = null;
            try
            {

                // FileMode.Create truncates an existing file, and FileShare.None blocks other
                // opens until the stream is closed.
                strm = new FileStream(pFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(strm, pUserData);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (strm != null)
                {
                    strm.Close();
                    strm.Dispose();
                }
            }
	    }
        #endregion

        #region public
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public int Nr
        {
            get { return nr; }
            set { nr = value; }
        }
        #endregion
    }
}
