using System;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;

namespace welsaRio.DataSynchronizer.gui
{
    /// <summary>
    /// Edits when a scheduled upload runs: once, daily or weekly (on the start date's weekday) from
    /// a start date and time. OK replaces the definition's triggers with the chosen one; the caller
    /// registers the task again to keep it.
    /// </summary>
    public partial class ScheduleDialog : Form
    {
        private TaskDefinition definition;

        public ScheduleDialog(string taskName, TaskDefinition definition)
        {
            InitializeComponent();
            Icon = Properties.Resources.Icon;
            this.definition = definition;
            Text = "Schedule - " + taskName;

            DateTime start = DateTime.Today.AddHours(17);
            oneTimeRadioButton.Checked = true;
            if (definition.Triggers.Count > 0)
            {
                Trigger trigger = definition.Triggers[0];
                start = trigger.StartBoundary;
                dailyRadioButton.Checked = trigger is DailyTrigger;
                weeklyRadioButton.Checked = trigger is WeeklyTrigger;
            }
            startDatePicker.Value = start.Date;
            startTimePicker.Value = start;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            DateTime start = startDatePicker.Value.Date + startTimePicker.Value.TimeOfDay;
            Trigger trigger;
            if (dailyRadioButton.Checked)
            {
                trigger = new DailyTrigger();
            }
            else if (weeklyRadioButton.Checked)
            {
                trigger = new WeeklyTrigger((DaysOfTheWeek)(1 << (int)start.DayOfWeek));
            }
            else
            {
                trigger = new TimeTrigger();
            }
            trigger.StartBoundary = new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, 0);
            definition.Triggers.Clear();
            definition.Triggers.Add(trigger);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
