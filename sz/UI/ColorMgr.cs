using System.Collections.Generic;
using System.Drawing;

namespace sz.UI
{
    /// <summary>
    /// The colours of the screens: the value that the application's colour manager holds for a type,
    /// else a fixed default.
    /// </summary>
    public static class ColorMgr
    {
        /// <summary>
        /// Colour kinds. A kind that callers name two ways is one value under both names, so that a
        /// colour read from the settings under one name reaches the controls that use the other.
        /// </summary>
        public enum ColorType
        {
            // 005, held in the settings
            eventLis,
            F_EventList = eventLis,
            currEvent,
            F_Event = currEvent,
            training,
            F_TrainingList = training,
            competition,
            F_Awards = competition,
            options,
            F_Options = options,
            Options = options,
            background,
            MAIN_BACKGROUND = background,
            paper,
            // 005, fixed
            ApMsg,
            ControlBackBase,
            ApGridView,
            Dlg,
            ListBoxBackground,
            SkyBlueBright,
            TitleBackground,
            White,
            // 006, held in the settings
            MarkerGate,
            PositionMarker,
            MarkerSignificant,
            PanelBack,
            CurveLine1,
            CurveLine2,
            Grid,
            AeroFigureBeg,
            AerobaticsFigureBeg = AeroFigureBeg,
            IntervalMarkAeroFigure = AeroFigureBeg,
            AeroFigureEnd,
            AerobaticsFigureEnd = AeroFigureEnd,
        }

        private static readonly Dictionary<ColorType, Color> _fixedColors = new Dictionary<ColorType, Color>
        {
            { ColorType.ApMsg, Color.FromArgb(250, 250, 235) },
            { ColorType.ControlBackBase, Color.WhiteSmoke },
            { ColorType.ApGridView, Color.FromArgb(135, 155, 196) },
            { ColorType.Dlg, Color.WhiteSmoke },
            { ColorType.ListBoxBackground, Color.White },
            { ColorType.SkyBlueBright, Color.FromArgb(135, 206, 250) },
            { ColorType.TitleBackground, Color.Gainsboro },
            { ColorType.White, Color.White },
        };

        /// <summary>The application's colour manager; set by the AppColorMgrBase constructor.</summary>
        internal static AppColorMgrBase AppColorMgr { get; set; }

        /// <summary>The colour of a kind; Color.Empty for a kind that has neither a setting nor a default.</summary>
        public static Color getColor(ColorType pType)
        {
            Color color;
            if (AppColorMgr != null && AppColorMgr.TryGetColor(pType, out color))
            {
                return color;
            }
            return _fixedColors.TryGetValue(pType, out color) ? color : Color.Empty;
        }
    }

    /// <summary>
    /// Base of an application's colour manager: the derived class reads and saves its colours from
    /// its settings. The newest instance is the one that ColorMgr.getColor asks.
    /// </summary>
    public abstract class AppColorMgrBase
    {
        protected Dictionary<ColorMgr.ColorType, Color> _appColorDict = new Dictionary<ColorMgr.ColorType, Color>();
        protected Dictionary<ColorMgr.ColorType, Color> _appDefaultColorDict = new Dictionary<ColorMgr.ColorType, Color>();

        protected AppColorMgrBase()
        {
            setDefaultColors();
            readFromProperties();
            ColorMgr.AppColorMgr = this;
        }

        protected virtual void readFromProperties() { }

        protected virtual void setDefaultColors() { }

        protected virtual void saveToProperties() { }

        /// <summary>A copy of the current colours.</summary>
        public Dictionary<ColorMgr.ColorType, Color> Colors
        {
            get { return new Dictionary<ColorMgr.ColorType, Color>(_appColorDict); }
        }

        /// <summary>A copy of the default colours.</summary>
        public Dictionary<ColorMgr.ColorType, Color> DefaultColors
        {
            get { return new Dictionary<ColorMgr.ColorType, Color>(_appDefaultColorDict); }
        }

        /// <summary>Takes the given colours and saves them to the settings.</summary>
        public void update(Dictionary<ColorMgr.ColorType, Color> pColors)
        {
            foreach (KeyValuePair<ColorMgr.ColorType, Color> entry in pColors)
            {
                _appColorDict[entry.Key] = entry.Value;
            }
            saveToProperties();
        }

        internal bool TryGetColor(ColorMgr.ColorType pType, out Color pColor)
        {
            return _appColorDict.TryGetValue(pType, out pColor);
        }
    }
}
