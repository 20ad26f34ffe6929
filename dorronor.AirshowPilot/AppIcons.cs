/*
 * Supplies the application's pictures as System.Drawing.Icon objects that are read from .ico files
 * embedded in the assembly, built lazily and then cached. Every property follows one pattern. On
 * its first read it loads a resource by name, makes a copy at one of the three sizes held in the
 * constants, stores that copy in its own backing field, and returns the same object on every later
 * read. The backing fields are the only state, and each property touches only its own field, so
 * properties can be read in any order and an icon that is never read is never loaded. Some
 * resource files are loaded by more than one property, at the same size or at different sizes, and
 * each of those properties keeps its own separate copy.
 */
using System.Drawing;

namespace dorronor.AirshowPilot
{
    /// <summary>
    /// Each instance owns its own set of caches, so two AppIcons instances load and hold two
    /// separate copies of every icon they are asked for. With no access modifier the class is
    /// internal, so it is visible only inside its own assembly.
    /// </summary>
    class AppIcons
    {
        /// <summary>
        /// Edge length in pixels, used for both width and height, of the small icons. Thirty-two of
        /// the properties read it, so changing this one value resizes all of them together.
        /// </summary>
        public const int SizeOfIconsInGrid=16;
        /// <summary>
        /// Edge length in pixels for the middle size, read only by the twenty season-rank
        /// properties ending in _M. When the embedded file holds no 24 pixel image, the closest one
        /// is taken instead. For a file holding 16 and 48 pixel images, 16 is 8 away and 48 is 24
        /// away, so the 16 pixel image is used.
        /// </summary>
        public const int SizeOfIconsMiddle = 24;
        /// <summary>
        /// Edge length in pixels for the large size, read only by the eight properties ending in
        /// _L. Each of them loads the same award file as its unsuffixed partner but asks for 48 by
        /// 48 instead of 16 by 16.
        /// </summary>
        public const int SizeOfIconsLarge = 48;

        /// <summary>
        /// Cache for IconEventOpen. Null means the icon has not been built yet, or that every
        /// attempt so far has thrown.
        /// </summary>
        Icon iconEventOpen;
        /// <summary>
        /// Hands out the cached object itself, so every caller shares one Icon. A caller that
        /// disposes it leaves this field holding a disposed icon, and later reads still return it
        /// because the check below looks only for null.
        /// </summary>
        public Icon IconEventOpen
        {
            get
            {
                // Null is the only "not built" marker. Once the field is assigned, the resource is
                // never read again for this instance, and after a throw the next read simply tries
                // the whole load again.
                if (this.iconEventOpen == null)
                {
                    // The resource name is resolved relative to the namespace of this.GetType(),
                    // so the lookup is for "dorronor.AirshowPilot.FormIcons.flag_checkered_delete.ico".
                    // Renaming the namespace, or moving this class into another namespace, changes
                    // every lookup in this class. If the name is not found, construction throws
                    // and the field stays null. The same rule holds for every property below.
                    Icon i = new Icon(this.GetType(), "FormIcons.flag_checkered_delete.ico");
                    // This constructor picks, from the images in the loaded file, the one that
                    // best fits 16 by 16 and builds a new Icon from it. Only that sized copy is
                    // stored, while the icon in i serves just as its source.
                    this.iconEventOpen = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                // The constructors either return an Icon or throw, so this return is reached only
                // with a non-null field.
                return this.iconEventOpen;
            }

        }

        /// <summary>
        /// Cache for IconEventClosed, kept apart from iconEventStatusFinished although both are
        /// built from the same file at the same size.
        /// </summary>
        Icon iconEventClosed;
        public Icon IconEventClosed
        {
            get
            {
                if (this.iconEventClosed == null)
                {
                    // IconEventStatusFinished also reads flag_checkered.ico, so the two properties
                    // return two distinct objects with the same picture. Comparing them by
                    // reference gives false even though they look alike.
                    Icon i = new Icon(this.GetType(), "FormIcons.flag_checkered.ico");
                    this.iconEventClosed = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconEventClosed;
            }

        }

        /// <summary>
        /// Cache for IconEventStatusOpen, the first of four event-status icons that differ only in
        /// the flag file they load.
        /// </summary>
        Icon iconEventStatusOpen;
        public Icon IconEventStatusOpen
        {
            get
            {
                if (this.iconEventStatusOpen == null)
                {
                    // The status-to-picture mapping lives only in these resource names: yellow for
                    // open, blue for attended, green for complete and the checkered flag for
                    // finished. Changing a name here changes the picture that every reader of that
                    // property gets.
                    Icon i = new Icon(this.GetType(), "FormIcons.flag_yellow.ico");
                    this.iconEventStatusOpen = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconEventStatusOpen;
            }

        }

        Icon iconEventStatusAttended;
        public Icon IconEventStatusAttended
        {
            get
            {
                if (this.iconEventStatusAttended == null)
                {
                    // As with the other status icons, a missing or misspelled file only shows up
                    // on the first read of this property, not when AppIcons is constructed, since
                    // nothing is loaded before that read.
                    Icon i = new Icon(this.GetType(), "FormIcons.flag_blue.ico");
                    this.iconEventStatusAttended = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconEventStatusAttended;
            }

        }

        Icon iconEventStatusComplete;
        public Icon IconEventStatusComplete
        {
            get
            {
                if (this.iconEventStatusComplete == null)
                {
                    // Green flag for the complete status. Editing this string affects this
                    // property alone, because no other property reads flag_green.ico.
                    Icon i = new Icon(this.GetType(), "FormIcons.flag_green.ico");
                    this.iconEventStatusComplete = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconEventStatusComplete;
            }

        }

        Icon iconEventStatusFinished;
        public Icon IconEventStatusFinished
        {
            get
            {
                if (this.iconEventStatusFinished == null)
                {
                    // Same file and size as IconEventClosed, but a separate cache, so either
                    // property can be given a different picture by editing only its own resource
                    // name.
                    Icon i = new Icon(this.GetType(), "FormIcons.flag_checkered.ico");
                    this.iconEventStatusFinished = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconEventStatusFinished;
            }

        }


        /// <summary>
        /// Cache for IconOnline. IconFlightUploadedYes builds its own copy from the same earth.ico
        /// file.
        /// </summary>
        Icon iconOnline;
        public Icon IconOnline
        {
            get
            {
                if (this.iconOnline == null)
                {
                    // earth.ico is loaded here and again by IconFlightUploadedYes, each time at 16
                    // pixels, so the two pictures match while the objects stay separate.
                    Icon i = new Icon(this.GetType(), "FormIcons.earth.ico");
                    this.iconOnline = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconOnline;
            }

        }

        Icon iconOffline;
        public Icon IconOffline
        {
            get
            {
                if (this.iconOffline == null)
                {
                    // home.ico is read by this property alone, at the grid size like its
                    // counterpart IconOnline.
                    Icon i = new Icon(this.GetType(), "FormIcons.home.ico");
                    this.iconOffline = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconOffline;
            }

        }

        Icon iconNewEvent;
        public Icon IconNewEvent
        {
            get
            {
                if (this.iconNewEvent == null)
                {
                    // Every name in this class starts with FormIcons and a dot, so all the
                    // embedded files are looked up under that one prefix. A file embedded under
                    // another prefix would need that prefix written into its string.
                    Icon i = new Icon(this.GetType(), "FormIcons.sun.ico");
                    this.iconNewEvent = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconNewEvent;
            }

        }

        Icon iconNewRanking;
        public Icon IconNewRanking
        {
            get
            {
                if (this.iconNewRanking == null)
                {
                    // The name is matched exactly against the embedded resource names, including
                    // letter case. A goblet_gold_new.ico that differs in case or spelling makes
                    // the constructor throw on the first read.
                    Icon i = new Icon(this.GetType(), "FormIcons.goblet_gold_new.ico");
                    this.iconNewRanking = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconNewRanking;
            }

        }

        /// <summary>
        /// Cache for IconFlightLogExistsYes. Its pair, IconFlightLogExistsNo, loads a different
        /// file, so the two never share an object.
        /// </summary>
        Icon iconFlightLogExistsYes;
        public Icon IconFlightLogExistsYes
        {
            get
            {
                if (this.iconFlightLogExistsYes == null)
                {
                    // folder_ok.ico is loaded at grid size. folder_delete.ico below is its
                    // counterpart and has the same 16 pixel size, so swapping one for the other
                    // keeps the image dimensions.
                    Icon i = new Icon(this.GetType(), "FormIcons.folder_ok.ico");
                    this.iconFlightLogExistsYes = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconFlightLogExistsYes;
            }

        }

        Icon iconFlightLogExistsNo;
        public Icon IconFlightLogExistsNo
        {
            get
            {
                if (this.iconFlightLogExistsNo == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.folder_delete.ico");
                    this.iconFlightLogExistsNo = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconFlightLogExistsNo;
            }

        }


        Icon iconCompetition;
        public Icon IconCompetition
        {
            get
            {
                if (this.iconCompetition == null)
                {
                    // medal.ico here and blackboard.ico below back IconCompetition and
                    // IconTraining. Both are grid-sized, and no other property reads either file.
                    Icon i = new Icon(this.GetType(), "FormIcons.medal.ico");
                    this.iconCompetition = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconCompetition;
            }

        }

        Icon iconTraining;
        public Icon IconTraining
        {
            get
            {
                if (this.iconTraining == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.blackboard.ico");
                    this.iconTraining = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconTraining;
            }

        }

        /// <summary>
        /// Cache for IconCatSportsman, the first of three category icons built from pawn files that
        /// differ only in colour: green, red and blue.
        /// </summary>
        Icon iconCatSportsman;
        public Icon IconCatSportsman
        {
            get
            {
                if (this.iconCatSportsman == null)
                {
                    // Each pawn colour is read by exactly one property, so the three category
                    // pictures can be changed independently by editing these three strings.
                    Icon i = new Icon(this.GetType(), "FormIcons.pawn_glass_green.ico");
                    this.iconCatSportsman = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconCatSportsman;
            }

        }

        Icon iconCatAdvanced;
        public Icon IconCatAdvanced
        {
            get
            {
                if (this.iconCatAdvanced == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.pawn_glass_red.ico");
                    this.iconCatAdvanced = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconCatAdvanced;
            }

        }

        Icon iconCatDisplay;
        public Icon IconCatDisplay
        {
            get
            {
                if (this.iconCatDisplay == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.pawn_glass_blue.ico");
                    this.iconCatDisplay = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconCatDisplay;
            }

        }


        /// <summary>
        /// Cache for IconFlightValid. Together with IconFlightDisqualified it forms a green and red
        /// pair loaded from two signaling_disk files.
        /// </summary>
        Icon iconFlightValid;
        public Icon IconFlightValid
        {
            get
            {
                if (this.iconFlightValid == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.signaling_disk_green.ico");
                    this.iconFlightValid = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconFlightValid;
            }

        }

        Icon iconFlightDisqualified;
        public Icon IconFlightDisqualified
        {
            get
            {
                if (this.iconFlightDisqualified == null)
                {
                    // Red disk at grid size. Like its green partner it is loaded only on its first
                    // read, so code that reads only IconFlightValid never loads this file.
                    Icon i = new Icon(this.GetType(), "FormIcons.signaling_disk_red.ico");
                    this.iconFlightDisqualified = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconFlightDisqualified;
            }

        }

        /// <summary>
        /// Cache for IconFlightUploadedYes, the first of three upload-state icons; the other two
        /// load data.ico and upload.ico.
        /// </summary>
        Icon iconFlightUploadedYes;
        public Icon IconFlightUploadedYes
        {
            get
            {
                if (this.iconFlightUploadedYes == null)
                {
                    // This is the same earth.ico as IconOnline, read and sized again here, so the
                    // first read of this property costs a second load of that resource.
                    Icon i = new Icon(this.GetType(), "FormIcons.earth.ico");
                    this.iconFlightUploadedYes = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconFlightUploadedYes;
            }

        }

        Icon iconFlightUploadedNo;
        public Icon IconFlightUploadedNo
        {
            get
            {
                if (this.iconFlightUploadedNo == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.data.ico");
                    this.iconFlightUploadedNo = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconFlightUploadedNo;
            }

        }

        Icon iconFlightUploadedInProgress;
        public Icon IconFlightUploadedInProgress
        {
            get
            {
                if (this.iconFlightUploadedInProgress == null)
                {
                    // upload.ico is used for the in-progress state. All three upload icons are 16
                    // pixels, so switching between them does not change the image size.
                    Icon i = new Icon(this.GetType(), "FormIcons.upload.ico");
                    this.iconFlightUploadedInProgress = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconFlightUploadedInProgress;
            }

        }

        Icon iconMyFlight;
        public Icon IconMyFlight
        {
            get
            {
                if (this.iconMyFlight == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.pilot2.ico");
                    this.iconMyFlight = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconMyFlight;
            }

        }


        /// <summary>
        /// Cache for the 16 pixel award 1. Awards 1 to 8 each have this small property and a
        /// matching _L property, sixteen properties over eight files.
        /// </summary>
        Icon iconAward1;
        public Icon IconAward1
        {
            get
            {
                if (this.iconAward1 == null)
                {
                    // award1.ico is read here and again by IconAward1_L, and each read builds its
                    // own Icon from the full file.
                    Icon i = new Icon(this.GetType(), "FormIcons.award1.ico");
                    this.iconAward1 = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconAward1;
            }

        }

        /// <summary>
        /// Cache for IconAward1_L, kept separate from iconAward1 so the small and large versions of
        /// the same award exist side by side.
        /// </summary>
        Icon iconAward1_L;
        public Icon IconAward1_L
        {
            get
            {
                if (this.iconAward1_L == null)
                {
                    // Loads the full award1.ico again and passes the large constant, so the stored
                    // icon is the file's best fit for 48 by 48. If the file has no 48 pixel image,
                    // the nearest size in it is used.
                    Icon i = new Icon(this.GetType(), "FormIcons.award1.ico");
                    this.iconAward1_L = new Icon(i, AppIcons.SizeOfIconsLarge, AppIcons.SizeOfIconsLarge);
                }
                return this.iconAward1_L;
            }

        }

        Icon iconAward2;
        public Icon IconAward2
        {
            get
            {
                if (this.iconAward2 == null)
                {
                    // award2.ico serves both IconAward2 and IconAward2_L. The only difference
                    // between the two getters is the size constant passed to the second
                    // constructor.
                    Icon i = new Icon(this.GetType(), "FormIcons.award2.ico");
                    this.iconAward2 = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconAward2;
            }

        }

        Icon iconAward2_L;
        public Icon IconAward2_L
        {
            get
            {
                if (this.iconAward2_L == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award2.ico");
                    this.iconAward2_L = new Icon(i, AppIcons.SizeOfIconsLarge, AppIcons.SizeOfIconsLarge);
                }
                return this.iconAward2_L;
            }

        }

        Icon iconAward3;
        public Icon IconAward3
        {
            get
            {
                if (this.iconAward3 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award3.ico");
                    this.iconAward3 = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconAward3;
            }

        }

        Icon iconAward3_L;
        public Icon IconAward3_L
        {
            get
            {
                if (this.iconAward3_L == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award3.ico");
                    this.iconAward3_L = new Icon(i, AppIcons.SizeOfIconsLarge, AppIcons.SizeOfIconsLarge);
                }
                return this.iconAward3_L;
            }

        }

        Icon iconAward4;
        public Icon IconAward4
        {
            get
            {
                if (this.iconAward4 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award4.ico");
                    // The number in each award property, field and file name must agree, and the
                    // compiler checks none of them. Writing award3.ico under IconAward4 would
                    // build without error and show the third award.
                    this.iconAward4 = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconAward4;
            }

        }

        Icon iconAward4_L;
        public Icon IconAward4_L
        {
            get
            {
                if (this.iconAward4_L == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award4.ico");
                    this.iconAward4_L = new Icon(i, AppIcons.SizeOfIconsLarge, AppIcons.SizeOfIconsLarge);
                }
                return this.iconAward4_L;
            }

        }

        Icon iconAward5;
        public Icon IconAward5
        {
            get
            {
                if (this.iconAward5 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award5.ico");
                    // The grid and large versions of award 5 are independent caches. Reading
                    // IconAward5_L does not build IconAward5, and the file is read once for each
                    // of the two properties that gets used.
                    this.iconAward5 = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconAward5;
            }

        }

        Icon iconAward5_L;
        public Icon IconAward5_L
        {
            get
            {
                if (this.iconAward5_L == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award5.ico");
                    this.iconAward5_L = new Icon(i, AppIcons.SizeOfIconsLarge, AppIcons.SizeOfIconsLarge);
                }
                return this.iconAward5_L;
            }

        }

        Icon iconAward6;
        public Icon IconAward6
        {
            get
            {
                if (this.iconAward6 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award6.ico");
                    this.iconAward6 = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconAward6;
            }

        }

        Icon iconAward6_L;
        public Icon IconAward6_L
        {
            get
            {
                if (this.iconAward6_L == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award6.ico");
                    this.iconAward6_L = new Icon(i, AppIcons.SizeOfIconsLarge, AppIcons.SizeOfIconsLarge);
                }
                return this.iconAward6_L;
            }

        }

        Icon iconAward7;
        public Icon IconAward7
        {
            get
            {
                if (this.iconAward7 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award7.ico");
                    this.iconAward7 = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconAward7;
            }

        }

        Icon iconAward7_L;
        public Icon IconAward7_L
        {
            get
            {
                if (this.iconAward7_L == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award7.ico");
                    this.iconAward7_L = new Icon(i, AppIcons.SizeOfIconsLarge, AppIcons.SizeOfIconsLarge);
                }
                return this.iconAward7_L;
            }

        }

        Icon iconAward8;
        public Icon IconAward8
        {
            get
            {
                if (this.iconAward8 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award8.ico");
                    this.iconAward8 = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconAward8;
            }

        }

        Icon iconAward8_L;
        public Icon IconAward8_L
        {
            get
            {
                if (this.iconAward8_L == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.award8.ico");
                    // Last large award. The constant decides the size, so changing
                    // SizeOfIconsLarge resizes all eight large awards at once.
                    this.iconAward8_L = new Icon(i, AppIcons.SizeOfIconsLarge, AppIcons.SizeOfIconsLarge);
                }
                return this.iconAward8_L;
            }

        }

        /// <summary>
        /// Backing field for IconSeasonRank01_M. The season-rank fields drop the _M that their
        /// properties carry, but each still backs exactly one property.
        /// </summary>
        Icon iconSeasonRank01;
        public Icon IconSeasonRank01_M
        {
            get
            {
                if (this.iconSeasonRank01 == null)
                {
                    // Season-rank files are numbered with two digits, 01 to 20, and the leading
                    // zero is part of the resource name. A file embedded as seasonRank1.ico would
                    // not be found by this lookup.
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank01.ico");
                    // Every season-rank getter passes the middle constant, so these icons come out
                    // at 24 by 24 where the file has that size, and at its closest size otherwise.
                    this.iconSeasonRank01 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank01;
            }

        }

        Icon iconSeasonRank02;
        public Icon IconSeasonRank02_M
        {
            get
            {
                if (this.iconSeasonRank02 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank02.ico");
                    this.iconSeasonRank02 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank02;
            }

        }

        Icon iconSeasonRank03;
        public Icon IconSeasonRank03_M
        {
            get
            {
                if (this.iconSeasonRank03 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank03.ico");
                    this.iconSeasonRank03 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank03;
            }

        }

        Icon iconSeasonRank04;
        public Icon IconSeasonRank04_M
        {
            get
            {
                if (this.iconSeasonRank04 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank04.ico");
                    // Reading all twenty rank properties loads twenty separate files. Each file is
                    // loaded on the first read of its own property and never again for this
                    // instance.
                    this.iconSeasonRank04 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank04;
            }

        }

        Icon iconSeasonRank05;
        public Icon IconSeasonRank05_M
        {
            get
            {
                if (this.iconSeasonRank05 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank05.ico");
                    this.iconSeasonRank05 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank05;
            }

        }

        Icon iconSeasonRank06;
        public Icon IconSeasonRank06_M
        {
            get
            {
                if (this.iconSeasonRank06 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank06.ico");
                    this.iconSeasonRank06 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank06;
            }

        }

        Icon iconSeasonRank07;
        public Icon IconSeasonRank07_M
        {
            get
            {
                if (this.iconSeasonRank07 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank07.ico");
                    this.iconSeasonRank07 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank07;
            }

        }

        Icon iconSeasonRank08;
        public Icon IconSeasonRank08_M
        {
            get
            {
                if (this.iconSeasonRank08 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank08.ico");
                    this.iconSeasonRank08 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank08;
            }

        }

        Icon iconSeasonRank09;
        public Icon IconSeasonRank09_M
        {
            get
            {
                if (this.iconSeasonRank09 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank09.ico");
                    this.iconSeasonRank09 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank09;
            }

        }

        Icon iconSeasonRank10;
        public Icon IconSeasonRank10_M
        {
            get
            {
                if (this.iconSeasonRank10 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank10.ico");
                    // Rank 10 follows the same two-digit pattern. From here on the numbers carry
                    // no leading zero, but the file name must still match exactly.
                    this.iconSeasonRank10 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank10;
            }

        }

        Icon iconSeasonRank11;
        public Icon IconSeasonRank11_M
        {
            get
            {
                if (this.iconSeasonRank11 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank11.ico");
                    this.iconSeasonRank11 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank11;
            }

        }

        Icon iconSeasonRank12;
        public Icon IconSeasonRank12_M
        {
            get
            {
                if (this.iconSeasonRank12 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank12.ico");
                    this.iconSeasonRank12 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank12;
            }

        }

        Icon iconSeasonRank13;
        public Icon IconSeasonRank13_M
        {
            get
            {
                if (this.iconSeasonRank13 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank13.ico");
                    this.iconSeasonRank13 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank13;
            }

        }

        Icon iconSeasonRank14;
        public Icon IconSeasonRank14_M
        {
            get
            {
                if (this.iconSeasonRank14 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank14.ico");
                    this.iconSeasonRank14 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank14;
            }

        }

        Icon iconSeasonRank15;
        public Icon IconSeasonRank15_M
        {
            get
            {
                if (this.iconSeasonRank15 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank15.ico");
                    // As with every rank, a throw here leaves iconSeasonRank15 null, so a caller
                    // that catches the exception gets another load attempt on its next read.
                    this.iconSeasonRank15 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank15;
            }

        }

        Icon iconSeasonRank16;
        public Icon IconSeasonRank16_M
        {
            get
            {
                if (this.iconSeasonRank16 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank16.ico");
                    this.iconSeasonRank16 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank16;
            }

        }

        Icon iconSeasonRank17;
        public Icon IconSeasonRank17_M
        {
            get
            {
                if (this.iconSeasonRank17 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank17.ico");
                    this.iconSeasonRank17 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank17;
            }

        }

        Icon iconSeasonRank18;
        public Icon IconSeasonRank18_M
        {
            get
            {
                if (this.iconSeasonRank18 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank18.ico");
                    this.iconSeasonRank18 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank18;
            }

        }

        Icon iconSeasonRank19;
        public Icon IconSeasonRank19_M
        {
            get
            {
                if (this.iconSeasonRank19 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank19.ico");
                    this.iconSeasonRank19 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank19;
            }

        }

        Icon iconSeasonRank20;
        public Icon IconSeasonRank20_M
        {
            get
            {
                if (this.iconSeasonRank20 == null)
                {
                    Icon i = new Icon(this.GetType(), "FormIcons.seasonRank20.ico");
                    // Last of the twenty season-rank getters. They differ only in the number, and
                    // the set stops at 20, so a higher rank has no property or file name here.
                    this.iconSeasonRank20 = new Icon(i, AppIcons.SizeOfIconsMiddle, AppIcons.SizeOfIconsMiddle);
                }
                return this.iconSeasonRank20;
            }

        }





        /// <summary>
        /// Cache for IconNoFilter, the one grid-sized icon declared after the season-rank group. It
        /// follows the same load, size and cache steps as the rest.
        /// </summary>
        Icon iconNoFilter;
        public Icon IconNoFilter
        {
            get
            {
                if (this.iconNoFilter == null)
                {
                    // funnel_delete.ico is read by this property alone, at the 16 pixel grid size.
                    Icon i = new Icon(this.GetType(), "FormIcons.funnel_delete.ico");
                    this.iconNoFilter = new Icon(i, AppIcons.SizeOfIconsInGrid, AppIcons.SizeOfIconsInGrid);
                }
                return this.iconNoFilter;
            }

        }


    }
}
