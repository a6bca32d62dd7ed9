using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.Targets;

namespace EZLadder;
public partial class ProjectSettingsForm
{
	/// <summary>Edits the settings of the open project; OK applies them, with the target chosen in the list.</summary>
	public ProjectSettingsForm(Telvotec.LDDLL.LDData ldData) : this()
	{
		m_pDoc = ldData;
		m_pProjSet = ldData.ProjectSettings;
		m_pTargetFunctionInfo = ldData.TargetFunctionInformation;
	}

	/// <summary>The targets of the plug-ins MEF found, or none.</summary>
	public static Target[] GetTargets()
	{
		var targets = Dll.GetDlls<Target, IDllTarget>(typeof(IDllTarget).GetProperty("Targets"));
		return targets == null ? new Target[0] : targets.ToArray();
	}

	private void ProjectSettingsForm_Load(object sender, System.EventArgs e)
	{
		foreach (Target target in GetTargets())
		{
			ListViewItem item = new ListViewItem(new string[] { target.Name, target.Description });
			item.Tag = target;
			listViewTargets.Items.Add(item);
			if (m_pDoc.Target != null && Target.Compare(target, m_pDoc.Target)) item.Selected = true;
		}
		comboBoxCommsPort.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
		foreach (string port in new[] { ConfigurationManager.AppSettings["TargetPort"], m_pProjSet.m_sCommunicationsPort })
			if (!string.IsNullOrEmpty(port) && !comboBoxCommsPort.Items.Contains(port)) comboBoxCommsPort.Items.Add(port);
		comboBoxCommsPort.SelectedItem = m_pProjSet.m_sCommunicationsPort;
		buttonEditPasswords.Visible = true;
		InitVersion();
		InitOptions();
		m_pTmpTargetFunctionInfo = null;
		m_fModified = false;
	}

	/// <summary>
	/// A newly chosen target gets its function information now, on device settings of its own that the
	/// project takes on OK; its properties can be opened before OK. The project's own target keeps its own.
	/// </summary>
	private void CheckTargetList()
	{
		Target target = (Target)listViewTargets.SelectedItems[0].Tag;
		if (m_pTargetFunctionInfo != null && Target.Compare(m_pTargetFunctionInfo.BaseTarget, target))
		{
			m_pTmpTargetFunctionInfo = null;
		}
		else if (m_pTmpTargetFunctionInfo == null || !Target.Compare(m_pTmpTargetFunctionInfo.BaseTarget, target))
		{
			IDllTarget dllTarget = Dll.FindDllType<Target, IDllTarget>(typeof(IDllTarget).GetProperty("Targets"), target, Target.Compare);
			Telvotec.LDDLL.LDData choice = new Telvotec.LDDLL.LDData { varDefList = m_pDoc.varDefList, ldObjs = m_pDoc.ldObjs };
			m_pTmpTargetFunctionInfo = dllTarget == null ? null : dllTarget.GetTargetFunctionInfo(choice, target) as Telvotec.LDDLL.TargetFunctionInfo;
			SetModified();
		}
		buttonProperties.Visible = (m_pTmpTargetFunctionInfo ?? m_pTargetFunctionInfo) != null;
	}

	private void buttonProperties_Click(object sender, System.EventArgs e)
	{
		if ((m_pTmpTargetFunctionInfo ?? m_pTargetFunctionInfo).DisplayTargetProperties())
		{
			SetModified();
		}
	}

	/// <summary>The button stays hidden: a target's Modbus settings are among its properties.</summary>
	private void buttonModbus_Click(object sender, System.EventArgs e)
	{
	}

	private void buttonOK_Click(object sender, System.EventArgs e)
	{
		if (!UpdateVersion() || !UpdateOptions())
		{
			return;
		}
		if (comboBoxCommsPort.SelectedItem != null)
		{
			m_pProjSet.m_sCommunicationsPort = (string)comboBoxCommsPort.SelectedItem;
		}
		if (m_pTmpTargetFunctionInfo != null)
		{
			m_pDoc.DeviceSettings.Clear();
			foreach (var setting in m_pTmpTargetFunctionInfo.DeviceSettings) m_pDoc.DeviceSettings.Add(setting.Key, setting.Value);
			m_pTmpTargetFunctionInfo.LDData = m_pDoc;
			m_pTargetFunctionInfo = m_pTmpTargetFunctionInfo;
			m_pDoc.TargetFunctionInformation = m_pTargetFunctionInfo;
			m_pDoc.Target = m_pTargetFunctionInfo.BaseTarget;
			m_pProjSet.m_sTargetName = m_pDoc.Target.Name;
		}
		DialogResult = DialogResult.OK;
	}

	/// <summary>Nothing to release: a target chosen but not accepted goes with the form.</summary>
	private void ProjectSettingsForm_Closed(object sender, System.EventArgs e)
	{
	}

	/// <summary>No ladder editor is rebuilt, so no rung of the project holds an object.</summary>
	private int GetNumRungs()
	{
		return 0;
	}
}
