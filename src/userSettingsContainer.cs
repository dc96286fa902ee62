/*
 * Holds display, print and run options as static state shared across the process, with a setter
 * per option that stores the value and then raises the change events. propogateChanges raises
 * userSettingsChangedEvent and then refreshViewsEvent. Changing the node size also derives block
 * width and height offsets. writeCfg saves each option as a child element of a given XML element,
 * and readCfg reads the same element names back, assigning the fields directly and raising the
 * events once at the end.
 */
using System;
using System.Xml;
using System.Drawing;

namespace BaseBlockControls
{
    #region ************ userSettings  class *********************
    /// <summary>
    /// Every member is static, so all readers share one set of values.
    /// </summary>
    public class userSettingsContainer
    {

        //declaring settings and mutators (which propogate all changes)
        #region nodeSize

        static private System.Drawing.Size nodeSize = new Size(6, 6);
        /// <summary>
        /// Setting the whole size recomputes both offsets as (dimension - 6) * 2, so the 6 by 6
        /// default yields zero offsets. For example, a 10 by 8 size gives a width offset of 8 and a
        /// height offset of 4, followed by one propagation.
        /// </summary>
        public static System.Drawing.Size nodeSizem 
        {
        get
        {
            return nodeSize;
        }

        set
        {
           nodeSize = value;
           blockHeightOffset = ((value.Height - 6) * 2);
           blockWidthOffset = ((value.Width - 6) * 2);
           propogateChanges();
        }

        }
        #endregion

        #region nodeHeight

        //define a getter
        public static int nodeHeightm
        {
            get
            {
                return nodeSize.Height;
            }

            set
            {
                // nodeSize is a static Size field, so its Height can be assigned in place. Only
                // the height offset is recomputed: 9 gives (9-6)*2 = 6, and 4 gives -4.
                nodeSize.Height = value;
                blockHeightOffset = ((value - 6)*2);
                propogateChanges();
            }
        }
        #endregion

        #region nodeWidth
        public static int nodeWidthm
        {
            get
            {
                return nodeSize.Width;
            }

            set
            {
                // Width counterpart of nodeHeightm: for example, 12 gives a width offset of
                // (12-6)*2 = 12.
                nodeSize.Width = value;
                blockWidthOffset = ((value - 6) * 2);
                propogateChanges();

            }
        }
        #endregion

        #region blockHeightOffset

        /// <summary>
        /// Stored as a double, but every assignment in this class is a whole number, so
        /// Convert.ToInt32 in the getter returns it unchanged. There is no setter, and the value
        /// changes only through the node size setters.
        /// </summary>
        private static double blockHeightOffset = 0;

        public static int blockHeightOffsetm
        {
            get
            {
                return Convert.ToInt32(blockHeightOffset);
            }
        }
        #endregion

        #region printToFile
        private static bool printToFile = false;
        public static bool printToFilem
        {
            get
            {
                return printToFile;
            }
            set
            {
                // Every option setter follows this pattern: store the value, then raise both
                // events, even when the value is the same as before.
                printToFile = value;
                propogateChanges();
            }

        }
        #endregion

        #region show log
        private static bool showLog = false;
        public static bool showLogm
        {
            get
            {
                return showLog;
            }
            set
            {
                showLog = value;
                propogateChanges();
            }

        }
        #endregion

         #region show bubble
        private static bool showBubble = false;
        public static bool showBubblem
        {
            get
            {
                return showBubble;
            }
            set
            {
                showBubble = value;
                propogateChanges();
            }

        }
        #endregion


        #region openPrintOptionsonPrint

        /// <summary>
        /// Defaults to true, the only boolean option in this class that starts on.
        /// </summary>
        private static bool openPrintOptionsonPrint = true;
        public static bool openPrintOptionsonPrintm
        {
            get
            {
                return openPrintOptionsonPrint;
            }
            set
            {
                openPrintOptionsonPrint = value;
                propogateChanges();
            }
        }
        #endregion

        #region enableAreaSelWhileOptsOpen

        private static bool enableAreaSelWhileOptsOpen = false;
        public static bool enableAreaSelWhileOptsOpenm
        {
            get
            {
                return enableAreaSelWhileOptsOpen;
            }
            set
            {
                enableAreaSelWhileOptsOpen = value;
                propogateChanges();
            }
        }
        #endregion

        #region promptOnceOnPrint

        private static bool promptOnceOnPrint = false;
        public static bool promptOnceOnPrintm
        {
            get
            {
                return promptOnceOnPrint;
            }
            set
            {
                promptOnceOnPrint = value;
                propogateChanges();
            }
        }

            //********************
            //print definitions
            public enum printAreaOptions
            {SelectedArea = 0, AllCanvases = 1, AllSelectedCanvases = 2, ActiveCanvas = 3, SelectedControl = 4}
            /// <summary>
            /// Defaults to ActiveCanvas. writeCfg stores the member name, for example
            /// "ActiveCanvas", and readCfg turns it back with Enum.Parse.
            /// </summary>
            private static printAreaOptions printMode = printAreaOptions.ActiveCanvas;
            public static printAreaOptions printModem
        {
            get
            {
                return printMode;
            }
            set
            {
                printMode = value;
                propogateChanges();
            }
        }
        #endregion

        #region blockWidthoffset

        /// <summary>
        /// Width counterpart of blockHeightOffset, derived from the node width by nodeSizem and
        /// nodeWidthm.
        /// </summary>
        private static double blockWidthOffset = 0;

        public static int blockWidthOffsetm
        {
            get
            {
                return Convert.ToInt32(blockWidthOffset);
            }
        }
        #endregion


        #region extendedMouseoverData

        private static bool extendedMouseoverData = false;

        public static bool extendedMouseoverDatam
        {
            get
            {
                return extendedMouseoverData;
            }
            set
            {
                extendedMouseoverData = value;
                propogateChanges();
            }
        }
        #endregion

        #region runOnlyTopCan

        private static bool runOnlyTopCan = false;

        public static bool runOnlyTopCanm
        {
            get
            {
                return runOnlyTopCan;
            }
            set
            {
                runOnlyTopCan = value;
                propogateChanges();
            }
        }
        #endregion

        #region enableEditMode

        private static bool enableEditMode = false;

        public static bool enableEditModem
        {
            get
            {
                return enableEditMode;
            }
            set
            {
                enableEditMode = value;
                propogateChanges();
            }
        }
        #endregion


        public delegate void userSettingsChangedEventHandler();
        /// <summary>
        /// Static events keep a reference to each subscriber until it unsubscribes.
        /// </summary>
        public static event userSettingsChangedEventHandler userSettingsChangedEvent;

        public delegate void refreshViewsEventHandler();
        public static event refreshViewsEventHandler refreshViewsEvent;

        //this is where we set the implement delegates to propogate changes
        public static void propogateChanges()
        {
            // Settings handlers run first and view refresh handlers second. The null checks cover
            // the case where an event has no subscribers.
            if (userSettingsChangedEvent != null)
        {
			userSettingsChangedEvent();
        }
            if (refreshViewsEvent!=null)
            {
                refreshViewsEvent();
            }
        
        }

		#region write/read configurations
        /// <summary>
        /// Appends one child element per option, holding the value's ToString text. Booleans come
        /// out as "True" or "False", which Convert.ToBoolean accepts when reading back. There is no
        /// try block, so an XML error reaches the caller, and true is returned only when every
        /// append succeeds.
        /// </summary>
        public static bool writeCfg(System.Xml.XmlDocument xmlConfig, System.Xml.XmlElement xmlElem)
        {
           
            System.Xml.XmlElement xmlelem;

            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("nodeHeight"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(nodeHeightm.ToString()));

            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("nodeWidth"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(nodeWidthm.ToString()));

            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("exMOInfo"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(extendedMouseoverDatam.ToString()));
            
            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("runTopCan"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(runOnlyTopCanm.ToString()));
            
            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("editMode"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(enableEditModem.ToString()));
              
            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("printToFile"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(printToFilem.ToString()));

            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("openPrintOptionsonPrint"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(openPrintOptionsonPrintm.ToString()));
                
            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("enableAreaSelWhileOptsOpen"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(enableAreaSelWhileOptsOpenm.ToString()));

            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("promptOnceOnPrint"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(promptOnceOnPrintm.ToString()));

            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("printMode"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(printModem.ToString()));

            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("showLog"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(showLogm.ToString()));

            xmlelem = (XmlElement)xmlElem.AppendChild(xmlConfig.CreateElement("showBubble"));
            xmlelem.AppendChild(xmlConfig.CreateTextNode(showBubblem.ToString()));

            return true;
        }

        public static bool readCfg(System.Xml.XmlDocument xmlConfig, System.Xml.XmlElement xmlElem)
        {
            try
            {
                // Fields are assigned directly rather than through the setters, so the events fire
                // once at the end instead of once per option. A missing element makes the indexer
                // return null and FirstChild throws, and a malformed value throws in Convert or
                // Enum.Parse. Either way false is returned, and options read before the failure
                // keep their new values without any event being raised.
                nodeSize.Height = Convert.ToInt32(xmlElem["nodeHeight"].FirstChild.Value);
                nodeSize.Width = Convert.ToInt32(xmlElem["nodeWidth"].FirstChild.Value);
                blockHeightOffset = ((nodeSize.Height - 6) * 2);
                blockWidthOffset = ((nodeSize.Width - 6) * 2);
                extendedMouseoverData = Convert.ToBoolean(xmlElem["exMOInfo"].FirstChild.Value);
                runOnlyTopCan = Convert.ToBoolean(xmlElem["runTopCan"].FirstChild.Value);
                enableEditMode = Convert.ToBoolean(xmlElem["editMode"].FirstChild.Value);
                printToFile = Convert.ToBoolean(xmlElem["printToFile"].FirstChild.Value);
                openPrintOptionsonPrint = Convert.ToBoolean(xmlElem["openPrintOptionsonPrint"].FirstChild.Value);
                enableAreaSelWhileOptsOpen = Convert.ToBoolean(xmlElem["enableAreaSelWhileOptsOpen"].FirstChild.Value);
                promptOnceOnPrint = Convert.ToBoolean(xmlElem["promptOnceOnPrint"].FirstChild.Value);
                // Enum.Parse here is case-sensitive and also accepts a numeric string such as "3".
                printMode = (printAreaOptions)Enum.Parse(typeof(printAreaOptions),xmlElem["printMode"].FirstChild.Value);
                showLog = Convert.ToBoolean(xmlElem["showLog"].FirstChild.Value);
                showBubble = Convert.ToBoolean(xmlElem["showBubble"].FirstChild.Value);

                propogateChanges();
            }

            catch (Exception)
            {
                return false;
            }


            return true;
        }
        #endregion




    }
    #endregion

}
