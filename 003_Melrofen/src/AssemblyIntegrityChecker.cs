/*
 * Computes two checksums over the bytes of the running assembly's file and compares them against
 * values stored in an XML file, where a missing file or unreadable entry counts as modified.
 * ComputeHashes streams the file in 51200-byte chunks and updates both hashes per byte. ReadStored
 * loads the XML, takes the id attribute of the ExcelButton and WordButton children of the root,
 * and parses each into a uint. IsModified and TryReadStored wrap ReadStored so that read or parse
 * errors are absorbed. The remaining helpers build file and folder paths from character arrays,
 * and the instance is a lazily created singleton.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

internal sealed class AssemblyIntegrityChecker
{
    private const int SettingsVersion = 1;
    /// <summary>
    /// Top four bits (0xF0000000); once a shift carries bits into them, they are folded back into
    /// the low bits.
    /// </summary>
    private const uint HashMask = 4026531840u;
    private const int HashShift = 4;
    private const int HashFoldShift = 24;

    private static AssemblyIntegrityChecker instance;
    private string filePath;
    private string firstValue;
    private string secondValue;
    private uint firstHash;
    private uint secondHash;
    private DateTime startTime;
    private DateTime endTime;

    private bool enabled = true;

    private AssemblyIntegrityChecker()
    {
    }

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static AssemblyIntegrityChecker GetInstance()
    {
        if (instance == null)
            instance = new AssemblyIntegrityChecker();
        return instance;
    }

    public void RunPendingCheck()
    {
        // The check is skipped when the enabled flag is false.
        if (!enabled)
            return;
        RunCheck();
    }

    private void RunCheck()
    {
        Runtime2.brr(3189661, this, null);
    }

    /// <summary>
    /// The first hash is built by shifting left four bits per byte and folding the top nibble. The
    /// second adds each byte, then mixes with a left shift of 10 and a right shift of 6, with no
    /// final mixing step. For a single byte 0x41, the first hash is 65 and the second goes 65, then
    /// 66625, then 66625 ^ 1041 = 65616.
    /// </summary>
    private static void ComputeHashes(out uint x, out uint y)
    {
        uint z = default(uint);
        var u = System.Reflection.Assembly.GetExecutingAssembly();
        x = 0;
        y = 0;
        var w = u.Location;
        var v = new byte[51200 /* 0xc800 */];
        int t;
        FileStream s = null;
        try
        {
            s = OpenForRead(w);
            // Read returns 0 only at end of file, so a partial last chunk still gets hashed, and
            // only its t bytes are processed.
            for(t = s.Read(v, 0, 51200 /* 0xc800 */); t != 0; t = s.Read(v, 0, 51200 /* 0xc800 */))
            {
                int r = 0;
                while(t-- > 0)
                {
                    byte q = v[r++];
                    x = (x << HashShift) + q;
                    if((z = x & HashMask) != 0)
                    {
                        x ^= z >> HashFoldShift;
                        x ^= z;
                    }
                    y += q;
                    y += (y << 10);
                    y ^= (y >> 6);
                }
            }
        }
        finally
        {
            // Disposed in finally so the handle is released even if a read throws.
            if(s != null)
                s.Dispose();
        }
    }

    private bool IsStateValid()
    {
        return (bool)Runtime2.brr(3189773, this, null);
    }
    
    private void Save(uint x, uint y)
    {
        Runtime2.brr(3187537, this, new object[] { x, y });
    }

    private void Save(uint x, uint y, DateTime z, DateTime u)
    {
        Runtime2.brr(3186975, this, new object[] { x, y, z, u });
    }

    private static string FormatDate(DateTime x)
    {
        return (string)Runtime2.brr(3188445, null, new object[] { x });
    }

    private static DateTime ParseDate(string x)
    {
        return (DateTime)Runtime2.brr(3188035, null, new object[] { x });
    }

    private static FileStream OpenForWrite(string x)
    {
        // FileMode.Create truncates an existing file, and FileShare.None blocks other opens while
        // the stream is held.
        return new FileStream(x, FileMode.Create, FileAccess.Write, FileShare.None, 51200 /* 0xc800 */);
    }

    private static FileStream OpenForRead(string x)
    {
        // FileMode.Open throws if the file is missing, and FileShare.Read lets other readers open
        // it at the same time.
        return new FileStream(x, FileMode.Open, FileAccess.Read, FileShare.Read, 51200 /* 0xc800 */);
    }

    private static bool IsModified(string x, uint y, uint z)
    {
        // Starts as true, so any exception from ReadStored, such as a missing file, bad XML or a
        // failed parse, reports the values as modified.
        var v = true;
        try
        {
            uint w;
            uint u;
            ReadStored(x, out w, out u);
            v = y != w || z != u;
        }
        catch(Exception)
        {
        }
        return v;
    }

    private static void TryReadStored(string x, out uint y, out uint z)
    {
        // If ReadStored throws, both outputs keep these zeros, unless the first parse already
        // succeeded before the second one failed.
        y = default(uint); z = default(uint);
        try
        {
            ReadStored(x, out y, out z);
        }
        catch(Exception)
        {
        }
    }

    private static void ReadStored(string x, out uint y, out uint z)
    {
        string u;
        string v;
        var t = new XmlDocument();
        // A null resolver stops the load from fetching external entities or DTDs.
        t.XmlResolver = null;
        t.Load(x);
        var s = t.DocumentElement;
        u = string.Empty;
        v = string.Empty;
        // Only direct children of the root are scanned, and when a name repeats, the last match
        // wins. Name matching ignores case under the current culture.
        foreach(XmlNode r in s.ChildNodes)
        {
            if(r.NodeType == XmlNodeType.Element && r.Name.Equals(GetExcelElementName(), StringComparison.CurrentCultureIgnoreCase))
            {
                u = ((XmlElement)r).GetAttribute(GetIdAttributeName()).Trim();
                continue;
            }
            if(r.NodeType == XmlNodeType.Element && r.Name.Equals(GetWordElementName(), StringComparison.CurrentCultureIgnoreCase))
                v = ((XmlElement)r).GetAttribute(GetIdAttributeName()).Trim();
        }
        var q = cc.bbm(u, 62, 10);
        var p = cc.bbm(v, 61, 10);
        q = DigitCodec.EnsureNonEmpty(q);
        p = DigitCodec.EnsureNonEmpty(p);
        // uint.Parse throws on text that is not a number or is out of range, and that exception
        // reaches the caller.
        y = uint.Parse(q);
        z = uint.Parse(p);
    }

    private static string GetExcelElementName()
    {
        var x = new[]
        {
            'E',
            'x',
            'c',
            'e',
            'l',
            'B',
            'u',
            't',
            't',
            'o',
            'n'
        };
        return FromChars(x);
    }

    private static string GetWordElementName()
    {
        var x = new[] { 'W', 'o', 'r', 'd', 'B', 'u', 't', 't', 'o', 'n' };
        return FromChars(x);
    }

    private static string GetIdAttributeName()
    {
        var x = new[] { 'i', 'd' };
        return FromChars(x);
    }

    private static string GetOfficeFileName()
    {
        var x = new[]
        {
            'o',
            'f',
            'f',
            'i',
            'c',
            'e',
            '.',
            'x',
            'm',
            'l'
        };
        // The folder is joined to "office.xml" with no separator inserted here.
        return CharClassifier.GetProgramFolder() + FromChars(x);
    }

    private static string BuildPath(string x, string y)
    {
        // The local application data path and the two parts are passed as format arguments 0, 1
        // and 2.
        return string.Format(
            ResourceText.bxq(51944),
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            x, y);
    }

    private static string GetSettingsFolder()
    {
        var x = new[]
        {
            'S',
            'e',
            't',
            't',
            'i',
            'n',
            'g',
            's'
        };
        return BuildPath(FromChars(x), FromChars(new[]
        {
            '6',
            'E',
            'E',
            '1',
            '2',
            '6',
            '6',
            '9',
            '9',
            'B',
            'B',
            'F',
            '4',
            'C',
            'E',
            '2',
            'A',
            'F',
            '6',
            '3',
            '2',
            '7',
            '7',
            '3',
            '9',
            '6',
            '6',
            'C',
            '1',
            'C',
            '9',
            'E'
        }));
    }

    private static string GetSettingsFileName()
    {
        var x = new[] { 's', 'e', 't', 't', 'i', 'n', 'g', 's' };
        // With SettingsVersion 1, this gives the settings folder plus "\settings1.dat", so
        // changing the version changes which file is used.
        return string.Concat(GetSettingsFolder(), '\\', FromChars(x), SettingsVersion.ToString(), FromChars(new[] { '.', 'd', 'a', 't' }));
    }

    private static string FromChars(char[] x)
    {
        // Gives the same string as new string(x).
        var y = new StringBuilder(x.Length);
        for(int w = 0, v = x.Length; w < v; ++w)
            y.Append(x[w]);
        return y.ToString();
    }
}
