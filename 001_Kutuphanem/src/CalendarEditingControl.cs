/*
 * Turns a DateTimePicker into the in-cell editor for CalendarCell by implementing the grid's
 * editing-control contract. The grid sets EditingControlDataGridView and the row index, reads the
 * edited value back as a short date string through EditingControlFormattedValue, and checks
 * EditingControlValueChanged to decide whether to commit. OnValueChanged marks the control dirty
 * and notifies the grid. The grid must therefore be assigned before the picker's value first
 * changes.
 */
using System.Windows.Forms;

namespace Kutuphanem
{
    class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        // reference to the grid parent control
        DataGridView dataGridView;

        // track whether the value of the cell has been changed 
        private bool valueChanged = false;

        // the index of the row to which the cell being edited belongs
        private int rowIndex;

        public CalendarEditingControl()
        {
            Format = DateTimePickerFormat.Short;
        }

        #region IDataGridViewEditingControl Members

        public object EditingControlFormattedValue
        {
            get
            {
                // Uses the current culture's short date format, the same culture that
                // DateTime.Parse in the setter uses to read it back.
                return Value.ToShortDateString();
            }
            set
            {
                // Values that are not strings are ignored and leave the picker's date unchanged.
                if (value is string)
                {
                    Value = System.DateTime.Parse((string)value);
                }
            }
        }

        public object GetEditingControlFormattedValue(
            DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only the font and the drop-down calendar's text and month background colours are
            // taken from the cell style.
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }

        public bool EditingControlWantsInputKey(
            Keys key, bool dataGridViewWantsInputKey)
        {
            // Masking with Keys.KeyCode drops modifier bits, so Shift+Left is treated as Left. The
            // listed navigation keys are handled by the picker rather than moving the grid's
            // current cell, and every other key goes to the grid.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return false;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // nothing to do here!
        }

        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // False tells the grid it does not need to reposition the editor after each value
                // change.
                return false;
            }
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                // The cursor shown over the editing panel is the picker's own cursor.
                return base.Cursor;
            }
        }

        #endregion

        protected override void OnValueChanged(System.EventArgs eventargs)
        {
            // Let the DataGridView know that the value has changed.
            valueChanged = true;
            // Runs on every value change, including one caused by seeding in
            // CalendarCell.InitializeEditingControl when that changes the date, so the grid sees
            // the cell as having uncommitted changes.
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
