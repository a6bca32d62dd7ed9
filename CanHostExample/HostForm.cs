using System;
using System.Windows.Forms;
using DradaNo.Interfaces;
using DradaNo.OptiCAN;

namespace CanHostExample
{
    /// <summary>
    /// The host's part for the CAN plug-ins: loads them from the program's folder, gives them the
    /// menu, opens the controller picked by name through OptiCANController, writes frames through
    /// it and raises the transmit event for each frame written. Nodes opens emulated OptiCAN nodes.
    /// </summary>
    public class HostForm : Form, ICanMainForm
    {
        private MenuStrip menuStrip;
        private ComboBox comboBoxControllers;
        private Label labelState;
        private ICanController canController;
        private OptiCANController optiCanController;
        private bool open;
        private byte nextNodeId = 1;

        public HostForm()
        {
            InitializeComponent();
            Interfaces.Init(AppDomain.CurrentDomain.BaseDirectory);
            Interfaces.AddMainMainItems(menuStrip, this);
            Interfaces.GetICanControllers(comboBoxControllers);
            if (comboBoxControllers.Items.Count > 0) comboBoxControllers.SelectedIndex = 0;
        }

        public ICanController CanController
        {
            get { return canController; }
        }

        public bool WriteCanMessage(ICanMessage canMsg)
        {
            if (optiCanController != null && optiCanController.WriteCanMsg(canMsg))
            {
                CanEvents.Raise_TransmitDataEvent(canController, canMsg);
                return true;
            }
            return false;
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // Closing keeps the controller, so frames written while it is closed reach it and
            // come back as its transmit errors.
            if (open)
            {
                optiCanController.Close();
                open = false;
                labelState.Text = "Closed: " + canController.Name;
                return;
            }
            OpenController((string)comboBoxControllers.SelectedItem);
        }

        /// <summary>
        /// Opens the controller with the given name through OptiCANController.
        /// </summary>
        public bool OpenController(string name)
        {
            ICanController controller = Interfaces.GetCanController(name);
            if (controller == null) return false;
            if (controller != canController)
            {
                canController = controller;
                optiCanController = new OptiCANController(controller);
            }
            open = optiCanController.Open();
            labelState.Text = (open ? "Open: " : "Open failed: ") + controller.Name;
            return open;
        }

        private void InitializeComponent()
        {
            menuStrip = new MenuStrip();
            menuStrip.Items.Add(new ToolStripMenuItem("View"));
            ToolStripMenuItem nodes = new ToolStripMenuItem("Nodes");
            nodes.DropDownItems.Add("Open HEC1100 Node", null, delegate
            {
                byte id = nextNodeId++;
                new OptiCAN_DeviceForm(this, id, 10000000u + id).Show();
            });
            menuStrip.Items.Add(nodes);
            comboBoxControllers = new ComboBox();
            comboBoxControllers.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxControllers.Location = new System.Drawing.Point(12, 36);
            comboBoxControllers.Width = 180;
            Button buttonOpen = new Button();
            buttonOpen.Text = "Open / Close";
            buttonOpen.Location = new System.Drawing.Point(200, 35);
            buttonOpen.Width = 90;
            buttonOpen.Click += new EventHandler(buttonOpen_Click);
            labelState = new Label();
            labelState.Text = "Closed";
            labelState.Location = new System.Drawing.Point(12, 66);
            labelState.Size = new System.Drawing.Size(280, 18);
            MainMenuStrip = menuStrip;
            Controls.Add(menuStrip);
            Controls.Add(comboBoxControllers);
            Controls.Add(buttonOpen);
            Controls.Add(labelState);
            ClientSize = new System.Drawing.Size(310, 96);
            Text = "CAN Host Example";
        }

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // As on Windows, an error in a window's handler is shown and the program goes on.
            Application.ThreadException += delegate (object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                MessageBox.Show(e.Exception.Message, "Error");
            };
            Application.Run(new HostForm());
        }
    }
}
