/*
 * Provides a DataGridView column whose cells hold DateTime values, shown as short dates and edited
 * through CalendarEditingControl. The column is built on a CalendarCell template. When a cell
 * enters edit mode, the grid creates the control type named by EditType, and
 * InitializeEditingControl seeds it with the cell's date.
 */
using System;
using System.Windows.Forms;

namespace Kutuphanem
{
    public class CalendarColumn : DataGridViewColumn
    {
        public CalendarColumn()
            : base(new CalendarCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Rejects any template that is not a CalendarCell or a subclass, so every cell
                // cloned from the template keeps the date editor; null is passed on to the base
                // setter.
                if (value != null &&
                    !typeof(CalendarCell).IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("Must be a CalendarCell");
                }
                base.CellTemplate = value;
            }
        }
    }

    public class CalendarCell : DataGridViewTextBoxCell
    {
        public CalendarCell()
        {         
            // display short date
            Style.Format = "d";
        }

        public override void InitializeEditingControl(int rowIndex,
            object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue,
                dataGridViewCellStyle);

            CalendarEditingControl ctl =
                DataGridView.EditingControl as CalendarEditingControl;
            // A cell whose value is not a DateTime, for example DBNull, opens the picker at
            // DateTime.Now, which DefaultNewRowValue returns.
            ctl.Value = this.Value is DateTime ? (DateTime)this.Value : (DateTime)this.DefaultNewRowValue;
        }

        public override Type EditType
        {
            get { return typeof(CalendarEditingControl); }
        }

        public override Type ValueType
        {
            get { return typeof(DateTime); }
        }

        public override object DefaultNewRowValue
        {
            get { return DateTime.Now; }
        }
    }
}
