using System;

namespace eBook_Fixer
{
    /// <summary>
    /// Registration data that MainForm reads from the registry and hands to AboutForm.
    /// </summary>
    public struct RegInfoStruct
    {
        public Int32 Count;
        public String Code;
        public String FirstName;
        public String LastName;
        public String EMail;
        public bool Registered;
    }
}
