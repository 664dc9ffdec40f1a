using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using System.IO;

namespace DataStats
{
    // A simple class for storing high scores
    public class Stat
    {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string Date { get; set; }
        [XmlAttribute]
        public string Type { get; set; } // The game type
        public string Score { get; set; }  // The score is stored as an element, not an attribute


        public Stat(string name, string score) { Name = name; Score = score; }
        /// <summary>
        /// XmlSerializer needs a parameterless constructor to create entries while reading.
        /// </summary>
        public Stat() { }
        public override string ToString()
        {
            // For example, Name "Player 1" and Score "5" give "Player 1(5)".
            return Name + "(" + Score + ")";
        }
    }



    // The actual stats database for both reading and writing
    [XmlRoot("ReflexX", Namespace = "http://scores.example/ReflexX/")]
    public class StatsDB
    {
        // Versions, comments and Date on the database
        [XmlAttribute]
        public int Version { get; set; }
        [XmlAttribute]
        public string Comments { get; set; }
 
        public string Date { get; set; }
        public string Owner { get; set; }
        // The actual Stats data base
        public List<Stat> Info { get; set; }


        /// <summary>
        /// When reading a file, XmlSerializer runs this constructor first and then overwrites any
        /// values present in the file.
        /// </summary>
        public StatsDB()
        {
            Version = 1;
            Date = DateTime.Now.ToShortDateString();
            Info = new List<Stat>();
        }


        /// <summary>
        /// A numeric key is tried first as a zero-based index, and Name is matched only if that
        /// fails. With four or more entries, a player named "3" is unreachable. The lookup returns
        /// null when nothing matches.
        /// </summary>
        public Stat this[string r]
        {
            get
            {
                int rank;
                if (int.TryParse(r, out rank) && rank >= 0 && rank < Info.Count())
                    return Info.ElementAt(rank);

                return Info.FirstOrDefault(i => i.Name.CompareTo(r) == 0);
            }
        }
        

        public void Serialize(TextWriter stream)
        {
            XmlSerializer ser = new XmlSerializer(typeof(StatsDB));
            ser.Serialize(stream, this);
        }

        // Read a stream as a StatsDB
        public static StatsDB DeSerialize(TextReader stream)
        {
            XmlSerializer ser = new XmlSerializer(typeof(StatsDB));
            return ser.Deserialize(stream) as StatsDB;
        }

        // A sample data base for testing
        public static StatsDB SampleData(int count = 10)
        {
            StatsDB res = new StatsDB();
            res.Comments = "This is test data";
            // Player i gets score 5*i, so a count of 3 gives scores 5, 10 and 15.
            for (int i = 1; i <= count; i++)
                res.Info.Add(new Stat("Player " + i, (5 * i).ToString()) { Date = res.Date, Type = "10 Sec" });

            return res;
        }


        // Opens the high score file in isolated storage for reading or writing
        public static Stream GetStream(bool create)
        {
            // Create truncates any existing file. Open throws when the file is absent, which is
            // how ReadDB detects that it must fall back.
            return new IsolatedStorageFileStream("highScore.xml", 
                create ? FileMode.Create : FileMode.Open,
                IsolatedStorageFile.GetUserStoreForApplication());
        }

        /// Read the StatsDB or create a default one
        public static StatsDB ReadDB()
        {
            try
            {
                using (var stream = GetStream(false))
                {
                    return DeSerialize(new StreamReader(stream));
                }
            }
            catch
            {
                return new StatsDB();
            }

        }

        /// Write the new data base
        public void WriteDB()
        {
            try
            {
                // Disposing the writer flushes it before the stream closes.
                using (var stream = GetStream(true))
                using (var writer = new StreamWriter(stream))
                {
                    Serialize(writer);
                }
            }
            catch
            {
            }
        }

            
    }
}
