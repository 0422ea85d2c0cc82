/*
 * Reads and writes typed settings in an XML file that is held in memory as an XmlDocument. Load
 * fills the document from the file. The Read methods look values up by path through FindEntry and
 * fall back to a default when a node is missing. The Write methods turn values into text and pass
 * them to SetEntry, which builds any missing elements. Nothing reaches disk until Save or Backup
 * writes the whole document back to the path given to the constructor.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

public class XMLNetProfile
{

    public XMLNetProfile(string profileFileSpec, string sectionName, bool simplePath)
    {
        this.profileFileSpec = profileFileSpec;
        this.sectionName = sectionName;
        this.simplePath = simplePath;

        profileDocument = new XmlDocument();
    }

    public bool Load()
    {
        // Only XmlException is caught and reported; a missing file or any other I/O error
        // propagates to the caller.
        bool s = true;


        try
        {
            profileDocument.Load(profileFileSpec);
        }
        catch (XmlException e)
        {
            MessageBox.Show("Warning1 - " + e.Message, profileFileSpec);
            MessageBox.Show("Warning1 - " + e.Message, "XMLNetProfile");
            s = false;
        }
        return s;
    }


    public bool Save()
    {
        XmlTextWriter writer = null;
        bool s;

        s = true;
        try
        {

            // The file is rewritten as ASCII with indentation; only XmlException is caught, so I/O
            // errors propagate.
            writer = new XmlTextWriter(profileFileSpec, Encoding.ASCII);
            writer.Formatting = Formatting.Indented;

            profileDocument.WriteContentTo(writer);

            writer.Close();
        }
        catch (XmlException e)
        {
            MessageBox.Show("Warning2 - " + e.Message, "XMLNetProfile");
            s = false;
        }
        return s;
    }

    /// <summary>
    /// Creates the fixed folder and its DATA subfolder when they are absent; existing folders are
    /// left as they are.
    /// </summary>
    public void CreateGcodeFolder()
    {
        string fsp1;
        string fsp2 = null;
        fsp2 = "C:\\Mach3\\Plugins\\Gcode";
        if (!Directory.Exists(fsp2))
        {
            Directory.CreateDirectory(fsp2);
        }
        fsp1 = "C:\\Mach3\\Plugins\\Gcode\\DATA";
        if (!Directory.Exists(fsp1))
        {
            Directory.CreateDirectory(fsp1);
        }

    }
    public bool Backup() 
    {
        string fsp1;
        string fsp2 = null,tmpfsp;

        DirectoryInfo dir = null;
        FileSystemInfo[] files = null;
        XmlTextWriter writer = null;
        bool s = true;
      
        // An existing folder at this path is renamed to the side name, unless that name is already
        // taken, in which case the folder is deleted with its contents.
        fsp2 = "C:\\Mach3\\xmlbackups";
        if(Directory.Exists(fsp2))
        {
            tmpfsp = "C:\\Mach3\\xmlbackups_NA";
            if (Directory.Exists(tmpfsp))
            {
                Directory.Delete(fsp2, true);
            }
            else
                Directory.Move(fsp2, tmpfsp);
        }
  
        fsp2 = "C:\\Mach3\\i4s";
        fsp1 = "C:\\Mach3\\i4s\\1.bkp";
        
        if (!Directory.Exists(fsp2))
        {
            Directory.CreateDirectory(fsp2);
        }

        dir = new DirectoryInfo(fsp2);
        dir.Refresh();
        files = dir.GetFileSystemInfos();


        // Scans the entries by last-write time, starting from the first entry; fsp1 changes only
        // when a strictly earlier entry is found, otherwise it keeps its starting name.
        if (files.Length > 0)
        {
            DateTime dtmp = files[0].LastWriteTime;
            for (int i = 0; i < files.Length; i++)
            {
                if (DateTime.Compare(files[i].LastWriteTime, dtmp) < 0)
                {
                    dtmp = files[i].LastWriteTime;
                    fsp1 = "C:\\Mach3\\i4s\\" + (files[i].Name);
                }
            }
        }

        // Below 40 entries a new numbered name is used instead, so 3 existing files give "4.bkp".
        // From 40 entries on, the name chosen by the scan is reused, so an existing backup is
        // overwritten.
        if (files.Length < 40)
        {
            fsp1 = "C:\\Mach3\\i4s\\" + (files.Length + 1).ToString() + ".bkp";
        }



        // The current file is copied out under the chosen name before the document is written over
        // it.
        Module1.CopyFile(profileFileSpec, fsp1, 0);



        // Writes the document the same way Save does.
        try
        {

            writer = new XmlTextWriter(profileFileSpec, Encoding.ASCII);
            writer.Formatting = Formatting.Indented;

            profileDocument.WriteContentTo(writer);

            writer.Close();
        }
        catch (XmlException e)
        {
            MessageBox.Show("Warning2 - " + e.Message, "XMLNetProfile");
            s = false;
        }
        return s;

    }

    public bool ReadBool(string entry, bool defaultValue)
    {
        XmlNode node = null;
        bool s;
        node = FindEntry(entry);
        s = defaultValue;
        if (node != null)
        {
            // Only text that exactly matches bool.TrueString ("True") reads as true; any other
            // text, including "true", reads as false.
            if (node.InnerText == bool.TrueString)
                s = true;
            else
                s = false;
        }
        return s;
    }

    public bool ReadBool(string entry)
    {
        return ReadBool(entry, false);
    }

    public int ReadInt(string entry, int defaultValue)
    {
        XmlNode node = null;
        int s;

        node = FindEntry(entry);
        s = defaultValue;
        if (node != null)
        {
            // Non-numeric text throws FormatException instead of returning the default.
            s = Convert.ToInt32(node.InnerText);
        }
        return s;
    }

    public int ReadInt(string entry)
    {
        return ReadInt(entry, 0);
    }

    public double ReadDouble(string entry, double defaultValue)
    {
        XmlNode node = null;
        double s;
        node = FindEntry(entry);
        s = defaultValue;
        if (node != null)
        {
            // Parsing uses the current culture, which is the same culture WriteDouble uses through
            // ToString.
            s = Convert.ToDouble(node.InnerText);
        }
        return s;
    }

    public double ReadDouble(string entry)
    {
        return ReadDouble(entry, 0.0);
    }

    public string ReadString(string entry, string defaultValue)
    {
        XmlNode node = null;
        string s;

        node = FindEntry(entry);
        s = defaultValue;
        if (node != null)
        {
            s = node.InnerText;
        }
      return s;
    }

    	public string ReadString(string entry)
        {
            return ReadString(entry, "");
        }

    public void WriteBool(string entry, bool value)
    {
        WriteString(entry, value.ToString());

    }
    
    public void WriteInt(string entry, int value)
    {
        WriteString(entry, value.ToString());
    }

    public void WriteDouble(string entry, double value)
    {
        WriteString(entry, value.ToString());
    }

    public void WriteString(string entry, string value)
    {
        SetEntry(entry, value);
    }

    /// <summary>
    /// These public fields are read by FindEntry and SetEntry on every call, so changing
    /// sectionName or simplePath redirects later lookups.
    /// </summary>
    public string profileFileSpec;
    public string sectionName;
    public bool simplePath;
    public XmlDocument profileDocument;


    /// <summary>
    /// Walks from the root element through sectionName and then each part of the entry, taking the
    /// first child whose name matches at each step. With sectionName "Prefs", simplePath true and
    /// entry "Axis/X", it returns root/Prefs/Axis/X. Once a step finds no match the node stays
    /// null, and null is returned; this also happens when the document has no root element.
    /// </summary>
    public XmlNode FindEntry(string entry)
    {
        XmlNode childNode, node;
        StringCollection pathComponents = null;
        StringEnumerator pathComponentEnum;
        string pathComponent;
        char[] charSeparator = null;

        pathComponents = new StringCollection();
        charSeparator = new char[1];
        charSeparator[0] = '/';

        node = profileDocument.DocumentElement;

        pathComponents.Add(sectionName);
        // With simplePath false the entry is a single element name, even if it contains '/'.
        if (simplePath)
            pathComponents.AddRange(entry.Split(charSeparator));
        else
            pathComponents.Add(entry);

        pathComponentEnum = pathComponents.GetEnumerator();

        while (pathComponentEnum.MoveNext())
        {
            pathComponent = pathComponentEnum.Current;

            if (node != null)
            {
                childNode = node.FirstChild;

                while (childNode != null)
                {
                    if (childNode.Name == pathComponent) break;

                    childNode = childNode.NextSibling;
                }
                node = childNode;
            }
        }

        return node;
    }


    public void SetEntry(string entry, string innerText)
    {
        XmlNode childNode, node;
        StringCollection pathComponents = null;
        StringEnumerator pathComponentEnum;
        string pathComponent;
        char[] charSeparator = null;

        pathComponents = new StringCollection();
        charSeparator = new char[1];
        charSeparator[0] = '/';

        node = profileDocument.DocumentElement;
        // A document without a root gets a "profile" element, so the walk has a starting point.
        if (node == null)
        {
            node = profileDocument.CreateElement("profile");
            profileDocument.AppendChild(node);
        }

        pathComponents.Add(sectionName);
        if (simplePath)
            pathComponents.AddRange(entry.Split(charSeparator));
        else
            pathComponents.Add(entry);

        pathComponentEnum = pathComponents.GetEnumerator();

        while (pathComponentEnum.MoveNext())
        {
            pathComponent = pathComponentEnum.Current;

            childNode = node.FirstChild;


            while (childNode != null)
            {
                if (childNode.Name == pathComponent) break;

                childNode = childNode.NextSibling;
            }

            // A missing element is appended at each level, so a single write creates the whole
            // path.
            if (childNode == null)
            {
                childNode = profileDocument.CreateElement(pathComponent);
                node.AppendChild(childNode);
            }

            node = childNode;
        }

        // Setting InnerText replaces any child elements of the target node with the text.
        node.InnerText = innerText;
    }


};
