/*
 * Provides toolbar combo boxes with two layers of setup. The base type forces the DropDownList
 * style and advertises that style as its designer default. The derived type owner-draws each item
 * through ComboBoxUtils.DrawIconItem, using a fixed font and width. Each derived constructor first
 * runs the base constructor chain, so the style is set before the icon setup. The derived type
 * also passes filter queries about the current selection to ComboBoxUtils.
 */
using System;
using sz.UI;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using static sz.UI.FontMgr;
using sz.Utils;

namespace dorronor.AirshowPilot
{
    // ToolboxBitmap provides an icon for the Toolbox.
    [ToolboxBitmap( typeof( ToolStripComboBox ) )]
    class ApToolStripComboBox : SzToolStripComboBox
    {
        #region fields

        /// <summary>
        /// Matches the style Initialize sets, and the DefaultValue attribute on DropDownStyle uses
        /// it, so the designer treats that style as the default and does not write it out.
        /// </summary>
        public const ComboBoxStyle DefComboBoxStyle = ComboBoxStyle.DropDownList;

        #endregion
        #region constructor

        public ApToolStripComboBox() {
            Initialize();
        }

        public ApToolStripComboBox( Control c ) : base( c ) {
            Initialize();
        }

        public ApToolStripComboBox( string name ) : base( name ) {
            Initialize();
        }

        void Initialize() {
            // Runs in every constructor, so a new instance starts as a list-only box whose text
            // cannot be typed.
            DropDownStyle = ComboBoxStyle.DropDownList;
        }
        
        #endregion
        #region properties
        
        // RefreshProperties.Repaint allows to redraw the combo box area after changing this property in Designer.
        [RefreshProperties( RefreshProperties.Repaint )]
        [DefaultValueAttribute( DefComboBoxStyle )]
        public new ComboBoxStyle DropDownStyle {
            get {
                // The cast calls the ToolStripComboBox property that this new declaration hides;
                // the accessors only forward, so the declaration adds just the designer attributes
                // above.
                return ( ( ToolStripComboBox )this ).DropDownStyle;
            }
            set {
                ( ( ToolStripComboBox )this ).DropDownStyle = value;
            }
        }

        #endregion
    }

    //-------------------------------------------------------------------------------------

    // ToolboxBitmap provides an icon for the Toolbox.
    [ToolboxBitmap( typeof( ToolStripComboBox ) )]
    class ApToolStripComboBoxForIcons : ApToolStripComboBox
    {
        #region constructor

        /// <summary>
        /// The base constructor runs first and sets DropDownList; this private Initialize is a
        /// separate method, not an override, so each class runs its own setup.
        /// </summary>
        public ApToolStripComboBoxForIcons() {
            Initialize();
        }

        public ApToolStripComboBoxForIcons( Control c ) : base( c ) {
            Initialize();
        }

        public ApToolStripComboBoxForIcons( string name ) : base( name ) {
            Initialize();
        }

        // Attention: Destructor must not be implemented here. It was endlessly re-called.

        void Initialize() {
            // AutoSize is turned off so the width set on the inner ComboBox below is kept rather
            // than recomputed.
            AutoSize = false;
            Font = ComboBoxUtils.FontForSize;
            // Only the width changes; the current client height is reused.
            ComboBox.ClientSize = new Size( ComboBoxUtils.ClientSize_Width, ComboBox.ClientSize.Height );
            // OwnerDrawFixed routes every item through ComboBox_DrawItem at a uniform item height.
            ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBox.DrawItem += new DrawItemEventHandler( ComboBox_DrawItem );
        }

        #endregion
        #region new methods and properties

        /// <summary>
        /// These four members only forward to the base; they are hidden from the property grid and
        /// from generated designer code because Initialize fixes their values at construction.
        /// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public override Size Size { get { return base.Size; } set { base.Size = value; } }
       
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public new bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public override FontType FontType {  get { return base.FontType; }set {  base.FontType = value; } }

        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public override Font Font { get { return base.Font; } set { base.Font = value; } }

        #endregion // new methods
        #region private implementation

        /// <summary>
        /// e.Index is -1 when there is no item to paint, such as an empty selection; indexing Items
        /// with it would throw.
        /// </summary>
        void ComboBox_DrawItem( object sender, DrawItemEventArgs e ) {
            if ( e.Index < 0 ) {
                return;
            } // may occur!
            ComboBoxUtils.DrawIconItem( Items[e.Index], e );
        }

        #endregion // private

        #region filter

        /// <summary>Returns true if the selected item is a filter item.</summary>
        public bool IsFilter<T>() {
            // Reads base.SelectedItem, so the result follows the current selection; ComboBoxUtils
            // decides which items count as filters for T.
            return ComboBoxUtils.IsFilter<T>( base.SelectedItem );
        }

        /// <summary>
        /// Returns the value for a filter item or null.
        /// </summary>
        /// <typeparam name="T">Type of value.</typeparam>
        /// <returns>A reference to the value or null.</returns>
        public T GetFilterValue<T>() {
            return ComboBoxUtils.GetFilterValue<T>( base.SelectedItem );
        }

        #endregion
    }
}
