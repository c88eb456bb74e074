/*
 * Reads images and saved game settings from a .resources file and writes the settings back. The
 * image getters open the file, copy fixed keys into fixed-size arrays by position, and close it
 * again. Every settings change follows one order: LoadPlay copies all twelve string entries into
 * fields, the caller overwrites some of them, and SavePlay rewrites the file from all twelve.
 * SavePlay builds the file anew, so skipping LoadPlay would write stale or null values for the
 * entries the caller did not touch.
 */
using System.Resources;
using System.Drawing;

namespace Minesweeper02
{
    /// <summary>
    /// Every public call reopens the resource file; the string fields are only a scratch copy that
    /// LoadPlay refreshes first.
    /// </summary>
    public class MineResourceSet
    {	
        /// <summary>
        /// Best times are kept as strings, exactly as stored; ResetDefaultBestTime writes "999".
        /// </summary>
        private string beginnerBestTime;
        private string beginnerPlayerName;
        private string intermediateBestTime;
        private string intermediatePlayerName;
        private string expertBestTime;
        private string expertPlayerName;

        /// <summary>
        /// These hold the last chosen level name and board size. SaveAttribute writes the size from
        /// ints, but it is read back here as strings.
        /// </summary>
        private string latestLevel,latestColumns,latestRows,latestMines;
        /// <summary>
        /// SaveAttribute and SetIsContinue write only "1" or "0" into these flags.
        /// </summary>
        private string mark;
        private string isContinue;

        /// <summary>
        /// The only constructor overwrites this value, so every file access uses the caller's name.
        /// </summary>
        private string filename="Minesweeper.resources";

        public MineResourceSet(string _filename) => filename = _filename ;                

        /// <summary>
        /// Indices 0 to 8 hold the images keyed nomine0 to nomine8, and 9 to 14 hold the remaining
        /// cell images in the order listed. GetObject returns null for an absent key, and the cast
        /// lets null through, so a missing key leaves null at its slot.
        /// </summary>
        public Image[] GetMineStatus() 
        {
            ResourceSet mineresource = new ResourceSet(filename);

            Image[] mine = new Image[15];
            mine[0]=(Image)mineresource.GetObject("nomine0.Image");  
            mine[1]=(Image)mineresource.GetObject("nomine1.Image");    
            mine[2]=(Image)mineresource.GetObject("nomine2.Image");    
            mine[3]=(Image)mineresource.GetObject("nomine3.Image");    
            mine[4]=(Image)mineresource.GetObject("nomine4.Image");    
            mine[5]=(Image)mineresource.GetObject("nomine5.Image");    
            mine[6]=(Image)mineresource.GetObject("nomine6.Image");    
            mine[7]=(Image)mineresource.GetObject("nomine7.Image");    
            mine[8]=(Image)mineresource.GetObject("nomine8.Image");   
            mine[9]=(Image)mineresource.GetObject("nolabel.Image");    
            mine[10]=(Image)mineresource.GetObject("minelabel.Image");    
            mine[11]=(Image)mineresource.GetObject("undefinemine.Image");  
            mine[12]=(Image)mineresource.GetObject("mineclicked.Image");    
            mine[13]=(Image)mineresource.GetObject("nominecheckmine.Image");  
            mine[14]=(Image)mineresource.GetObject("mineuncheck.Image");    
            // Each getter closes its own ResourceSet, and none is kept between calls.
            mineresource.Close();
            return mine;
        }

        /// <summary>
        /// The index equals the digit for 0 to 9, and index 10 holds the sub.Image entry.
        /// </summary>
        public Image[] GetNumber()
        {
            ResourceSet mineresource = new ResourceSet(filename);

            Image[] numbers = new Image[11];    
            numbers[0]=(Image)mineresource.GetObject("number0.Image");
            numbers[1]=(Image)mineresource.GetObject("number1.Image");
            numbers[2]=(Image)mineresource.GetObject("number2.Image");
            numbers[3]=(Image)mineresource.GetObject("number3.Image");
            numbers[4]=(Image)mineresource.GetObject("number4.Image");
            numbers[5]=(Image)mineresource.GetObject("number5.Image");
            numbers[6]=(Image)mineresource.GetObject("number6.Image");
            numbers[7]=(Image)mineresource.GetObject("number7.Image");
            numbers[8]=(Image)mineresource.GetObject("number8.Image");
            numbers[9]=(Image)mineresource.GetObject("number9.Image");
            numbers[10] = (Image)mineresource.GetObject("sub.Image");

            mineresource.Close();
            return numbers;
        }

        /// <summary>
        /// Five images are placed by position 0 to 4 and keyed nomal, clicking, down, miss and win.
        /// </summary>
        public Image[] GetFace()
        {
            ResourceSet mineresource = new ResourceSet(filename);

            Image[] face = new Image[5];    
            face[0] = (Image)mineresource.GetObject("nomal.Image");
            face[1] = (Image)mineresource.GetObject("clicking.Image");
            face[2] = (Image)mineresource.GetObject("down.Image");
            face[3] = (Image)mineresource.GetObject("miss.Image");
            face[4] = (Image)mineresource.GetObject("win.Image");
           
            mineresource.Close();
            return face;
        }

        /// <summary>
        /// GetString returns null for a key absent from the file, so a missing entry becomes a null
        /// field.
        /// </summary>
        private void LoadPlay() 
        {
            ResourceSet attribute = new ResourceSet(filename);
            beginnerBestTime=attribute.GetString("Beginner.BestTime");
            beginnerPlayerName=attribute.GetString("Beginner.PlayerName");

            intermediateBestTime=attribute.GetString("Intermediate.BestTime");
            intermediatePlayerName=attribute.GetString("Intermediate.PlayerName");
 
            expertBestTime=attribute.GetString("Expert.BestTime");
            expertPlayerName=attribute.GetString("Expert.PlayerName");

            // The keys are spelled "Lastest" here and in SavePlay, and both spellings must match
            // for these settings to round-trip.
            latestLevel=attribute.GetString("Lastest.Level");                        
            latestColumns=attribute.GetString("Lastest.Columns");
            latestRows=attribute.GetString("Lastest.Rows");
            latestMines=attribute.GetString("Lastest.Mines");

            mark = attribute.GetString("Mark");
            isContinue = attribute.GetString("IsContinue");

            attribute.Close();
        }
        
        private void SavePlay()
        {
            // ResourceWriter creates the file afresh, so only the entries added below remain after
            // Generate.
            ResourceWriter attribute = new ResourceWriter(filename);            
            attribute.AddResource("Beginner.BestTime",beginnerBestTime);
            attribute.AddResource("Beginner.PlayerName",beginnerPlayerName);
            attribute.AddResource("Intermediate.BestTime",intermediateBestTime);
            attribute.AddResource("Intermediate.PlayerName",intermediatePlayerName);
            attribute.AddResource("Expert.BestTime",expertBestTime);
            attribute.AddResource("Expert.PlayerName",expertPlayerName);

            attribute.AddResource("Lastest.Level",latestLevel);            
            attribute.AddResource("Lastest.Columns",latestColumns);
            attribute.AddResource("Lastest.Rows",latestRows);
            attribute.AddResource("Lastest.Mines",latestMines);

            attribute.AddResource("Mark",mark);
            attribute.AddResource("IsContinue",isContinue);

            // Generate writes the collected entries, and Close then releases the file.
            attribute.Generate();
            attribute.Close();     
        }

        /// <summary>
        /// Returns seven strings: 0 to 3 are the last level, columns, rows and mines, 4 is the mark
        /// flag, and 5 and 6 are the best time and player name for that level. For example, a last
        /// level of "Expert" fills 5 and 6 from the Expert keys, while any other name, or null,
        /// gives two empty strings.
        /// </summary>
        public string[] LoadAttributeStartGame()
        {
            LoadPlay();
            string []attributestartgame = new string[7];
            
            attributestartgame[0] = latestLevel;
            attributestartgame[1] = latestColumns;
            attributestartgame[2] = latestRows;
            attributestartgame[3] = latestMines;
           
            attributestartgame[4] = mark;

            // The best time comes from a second opening of the file rather than from the fields
            // LoadPlay just filled; both read the same file.
            ResourceSet mineresource = new ResourceSet(filename);
            switch(attributestartgame[0])
            {
                case "Beginner":
                    attributestartgame[5] = mineresource.GetString("Beginner.BestTime");
                    attributestartgame[6] = mineresource.GetString("Beginner.PlayerName");
                    break;
                case "Intermediate":
                    attributestartgame[5] = mineresource.GetString("Intermediate.BestTime");
                    attributestartgame[6] = mineresource.GetString("Intermediate.PlayerName");
                    break;
                case "Expert":
                    attributestartgame[5] = mineresource.GetString("Expert.BestTime");
                    attributestartgame[6] = mineresource.GetString("Expert.PlayerName");
                    break;
                default :
                    attributestartgame[5] = "";
                    attributestartgame[6] = "";
                    break;
            }
            mineresource.Close();
            return attributestartgame;
        }
        
        /// <summary>
        /// Builds the keys from the level name, so "Beginner" reads Beginner.Columns, Beginner.Rows
        /// and Beginner.Mines. Only entries 0 to 2 are filled, and 3 and 4 stay null. It neither
        /// calls LoadPlay nor changes any field.
        /// </summary>
        public string[] LoadGameLevel(string _level)
        {
            ResourceSet mineresource = new ResourceSet(filename);
            string []gamelevel = new string[5];
            
            gamelevel[0] = mineresource.GetString(_level+".Columns");
            gamelevel[1] = mineresource.GetString(_level+".Rows");
            gamelevel[2] = mineresource.GetString(_level+".Mines");
           
            mineresource.Close();
            return gamelevel;
        }
        
        /// <summary>
        /// Returns time and name pairs for beginner, intermediate and expert at indices 0 and 1, 2
        /// and 3, and 4 and 5.
        /// </summary>
        public string[] LoadBestTime()
        {
            LoadPlay();
            string []besttime = new string[6];
            
            besttime[0] = beginnerBestTime;
            besttime[1] = beginnerPlayerName;
            besttime[2] = intermediateBestTime;
            besttime[3] = intermediatePlayerName;
            besttime[4] = expertBestTime;
            besttime[5] = expertPlayerName;
           
            return besttime;
        }
        
        /// <summary>
        /// Only the three exact level names change a record. Any other value leaves the fields as
        /// loaded, but SavePlay still rewrites the file with them. The time string is stored as
        /// given, with no comparison against the old one.
        /// </summary>
        public void SaveBestTime(string _level,string _besttime ,string _playername)
        {
            LoadPlay();
            switch(_level)
            {
                case "Beginner":
                    beginnerBestTime = _besttime;
                    beginnerPlayerName = _playername;
                    break;
                case "Intermediate":
                    intermediateBestTime = _besttime;
                    intermediatePlayerName = _playername;
                    break;
                case "Expert":
                    expertBestTime = _besttime;
                    expertPlayerName = _playername;
                    break;
                default :
                    break;
            }
            SavePlay();
        }
        
        /// <summary>
        /// Sets every level to "999" and "Anonymous"; the last board settings and flags survive
        /// because LoadPlay loaded them first.
        /// </summary>
        public void ResetDefaultBestTime()
        {
            LoadPlay();

            beginnerBestTime="999";
            beginnerPlayerName="Anonymous";

            intermediateBestTime="999";
            intermediatePlayerName="Anonymous";

            expertBestTime="999";
            expertPlayerName="Anonymous";

            SavePlay();
        }
        
        /// <summary>
        /// Stores the board size as decimal strings and the mark flag as "1" or "0", while the best
        /// times pass through unchanged via LoadPlay.
        /// </summary>
        public void SaveAttribute(string _level,int _columns,int _rows,int _mines,bool _mark)
        {
            LoadPlay();
            
            latestLevel = _level;
            latestColumns = _columns.ToString();
            latestRows = _rows.ToString();
            latestMines = _mines.ToString();
            if (_mark) mark = "1" ; else mark ="0";

            SavePlay();
        }
        
        
        /// <summary>
        /// True only when the stored value is exactly "1"; "0", any other text or a missing entry
        /// all give false.
        /// </summary>
        public bool IsContinue() 
        {
            LoadPlay();

            return isContinue == "1";
        }

        /// <summary>
        /// The whole file is rewritten just to change this one flag.
        /// </summary>
        public void SetIsContinue(bool iscontinue) 
        {
            LoadPlay();

            if (iscontinue) isContinue="1" ; else isContinue="0";

            SavePlay();            
        }
    }
}
