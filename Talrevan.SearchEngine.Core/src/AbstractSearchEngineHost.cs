using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
    public interface ISearchEngineHost
    {
        AbstractSearchEngine SearchEngine { get; }
        Panel GetPanel();
        string GetAvailableField(Guid targetWebId);
        Thread CurrentThread { get; }
    }

    /// <summary>
    /// A plug-in's entry: holds its engine, builds the condition panel from the site's configuration and
    /// runs the search on its own thread.
    /// </summary>
    public abstract class AbstractSearchEngineHost : ISearchEngineHost
    {
        private AbstractSearchEngine searchEngine;
        private Thread currentThread;
        private Panel panel;
        protected Panel panelCondition;
        protected Panel panelConditionSelect;

        protected AbstractSearchEngineHost()
        {
            // This abstract call runs before the subclass constructor body, so the override must
            // not depend on the subclass's fields.
            searchEngine = GetSearchEngineInstance();
        }

        protected abstract AbstractSearchEngine GetSearchEngineInstance();

        public AbstractSearchEngine SearchEngine
        {
            get { return searchEngine; }
        }

        public Thread CurrentThread
        {
            get { return currentThread; }
        }

        public void Start()
        {
            // Each Start makes a new thread, and CurrentThread refers only to the latest one
            // started.
            currentThread = new Thread(new ThreadStart(searchEngine.Run));
            // A background thread does not keep the process alive when the client exits.
            currentThread.IsBackground = true;
            currentThread.Start();
        }

        public void Stop()
        {
            searchEngine.Stop();
        }

        /// <summary>The names of the fields the site's target pages give, joined by ",".</summary>
        public string GetAvailableField(Guid targetWebId)
        {
            // Uses the loaded TargetWeb, so Load must come first. Names follow page order with
            // duplicates kept, for example "Name,Phone".
            List<string> names = new List<string>();
            foreach (TargetPage page in searchEngine.TargetWeb.TargetPages)
                foreach (Field field in page.Fields)
                    names.Add(field.Name);
            return string.Join(",", names.ToArray());
        }

        /// <summary>The panel of search conditions, built once from the loaded configuration.</summary>
        public Panel GetPanel()
        {
            // The panel is built once. After changing the current condition, a subclass has to
            // call CreateConditionPanel and LayOut itself.
            if (panel == null)
            {
                panel = new Panel();
                panel.Width = 280;
                panelConditionSelect = new Panel();
                panelConditionSelect.Width = panel.Width;
                // The choice panel stays 0 high unless an override of CreateConditionSelectPanel
                // gives it a height.
                panelConditionSelect.Height = 0;
                panelCondition = new Panel();
                panelCondition.Width = panel.Width;
                panel.Controls.Add(panelCondition);
                panel.Controls.Add(panelConditionSelect);
                CreateConditionSelectPanel();
                CreateConditionPanel();
                LayOut();
            }
            return panel;
        }

        /// <summary>Sites with several query conditions override this to let the user pick one.</summary>
        protected virtual void CreateConditionSelectPanel()
        {
        }

        /// <summary>
        /// One row per parameter of the current condition: a text box for typed values, else a list of its
        /// options, headed by "全部" (all of them) where there are several.
        /// </summary>
        protected void CreateConditionPanel()
        {
            panelCondition.Controls.Clear();
            int y = 0;
            foreach (Parameter parameter in searchEngine.TargetWeb.CurrentQueryCondition.Paramters)
            {
                Label label = new Label();
                label.Text = parameter.Text.Length > 0 ? parameter.Text : parameter.Name;
                label.Location = new Point(0, y);
                label.Size = new Size(panelCondition.Width, 20);
                panelCondition.Controls.Add(label);
                Control input;
                if (parameter.Type == "text")
                {
                    TextBox text = new TextBox();
                    // A text parameter keeps its typed value in its first option, so it needs at
                    // least one option.
                    text.Text = parameter.Options[0].Value;
                    text.Tag = parameter;
                    text.TextChanged += new EventHandler(text_TextChanged);
                    input = text;
                }
                else if (parameter.Type == "hidden")
                {
                    continue;
                }
                else
                {
                    ComboBox combo = new ComboBox();
                    combo.DropDownStyle = ComboBoxStyle.DropDownList;
                    // "全部" is added only when there are several options, so option i sits at index
                    // i+1. With a single option, index 0 is that option.
                    if (parameter.Options.Count > 1)
                        combo.Items.Add("全部");
                    foreach (Option option in parameter.Options)
                        combo.Items.Add(option.Text);
                    combo.Tag = parameter;
                    // A single chosen option shows as that option. Several chosen, or one not
                    // found by IndexOf (-1 + 1 = 0), shows index 0.
                    combo.SelectedIndex = parameter.Chosen.Count == 1 && parameter.Options.Count > 1 ? parameter.Options.IndexOf(parameter.Chosen[0]) + 1 : 0;
                    // The handler is attached after the initial selection, so building the panel
                    // leaves Chosen as it was.
                    combo.SelectedIndexChanged += new EventHandler(combo_SelectedIndexChanged);
                    input = combo;
                }
                input.Location = new Point(0, y + 20);
                input.Width = panelCondition.Width;
                input.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                panelCondition.Controls.Add(input);
                // Each row is 50 pixels: a 20-pixel label with the input below it.
                y += 50;
            }
            panelCondition.Height = y;
        }

        /// <summary>Puts the condition choice above the conditions and sizes the whole panel.</summary>
        protected void LayOut()
        {
            panelConditionSelect.Location = new Point(0, 0);
            panelCondition.Location = new Point(0, panelConditionSelect.Height);
            // For example, a choice panel 0 high and three 50-pixel rows make the panel 150 high.
            panel.Height = panelConditionSelect.Height + panelCondition.Height;
        }

        private void text_TextChanged(object sender, EventArgs e)
        {
            Option option = ((Parameter)((TextBox)sender).Tag).Options[0];
            // The typed text becomes both the value sent and the text shown.
            option.Value = option.Text = ((TextBox)sender).Text;
        }

        private void combo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox combo = (ComboBox)sender;
            Parameter parameter = (Parameter)combo.Tag;
            // Index 0 chooses every option. With a single option this is that option anyway. The
            // new list keeps Chosen from sharing Options.
            parameter.Chosen = combo.SelectedIndex == 0 ? new List<Option>(parameter.Options) : new List<Option>(new Option[] { parameter.Options[combo.SelectedIndex - 1] });
        }
    }
}
