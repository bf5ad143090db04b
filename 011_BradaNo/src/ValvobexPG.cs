/*
 * Shows details of the current image file in seven collapsible DotNetBar ExplorerBar groups, each
 * holding one child control wrapped in a ControlContainerItem. Callers set localized group titles,
 * field labels and tooltips through write-only properties that forward to the groups or child
 * controls. They then call FillInformation, which reads the static FileInformation state, pushes
 * it into each child control and re-lays out the bar. The constructor builds the controls, hooks
 * every group's ExpandChange to one shared handler and applies stylesheet colors and fonts. Both
 * that handler and ApplyStyles call ChangeArrow, so each group's arrow image follows its Expanded
 * state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DevComponents.DotNetBar;

namespace BradaNo
{
	/// <summary>
	/// Panel that shows the properties of the selected image in expandable groups.
	/// </summary>
	public class ValvobexPG : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Single host docked to fill the panel; every group and every child control lives inside
		/// it, and FillInformation ends by re-laying it out.
		/// </summary>
		private DevComponents.DotNetBar.ExplorerBar explorerBar1;
		private DevComponents.DotNetBar.ExplorerBarGroupItem _explorerBarGroupFileProperties;
		/// <summary>
		/// Each ControlContainerItem wraps one child control so it can sit as a sub-item inside its
		/// group.
		/// </summary>
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
		private FilePropertiesControl filePropertiesControl1;
		private CameraPropertiesControl cameraPropertiesControl1;
		private DevComponents.DotNetBar.ExplorerBarGroupItem _explorerBarGroupCameraProperties;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem2;
		private ObjectParametersControl objectParametersControl1;
		private DevComponents.DotNetBar.ExplorerBarGroupItem _explorerBarGroupImageProperties;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem3;
		private DevComponents.DotNetBar.ExplorerBarGroupItem _explorerBarGroupMeasurement;
		/// <summary>
		/// Held under a named field because FillInformation refreshes it after the analysis control
		/// is refilled, since that content can change height.
		/// </summary>
		private DevComponents.DotNetBar.ControlContainerItem _controlContainerMeasurement;
		private AnalysisControl analysisControl1;
		private DevComponents.DotNetBar.ExplorerBarGroupItem _explorerBarGroupTextAnnotations;
		/// <summary>
		/// Refreshed by FillInformation after new text annotations are added, for the same reason
		/// as the measurement container.
		/// </summary>
		private DevComponents.DotNetBar.ControlContainerItem _controlContainerTextAnnotations;
		private TextAnnotationsControl textAnnotationsControl1;
		private ImageDescriptionControl imageDescriptionControl1;
		private DevComponents.DotNetBar.ExplorerBarGroupItem _explorerBarGroupImageDescription;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem4;
		private DevComponents.DotNetBar.ExplorerBarGroupItem _explorerBarGroupVoiceAnnotation;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem5;
		private VoiceControl voiceControl1;

		/// <summary>
		/// Runs the same stop-then-close sequence that FillInformation uses before switching files,
		/// so the owner can end playback without loading new information.
		/// </summary>
		public void StopAndCloseVoice()
		{
			this.voiceControl1.Stop();
			this.voiceControl1.Close();
		}

		/// <summary>
		/// Write-only group title setters; until one is called, a group shows the designer text set
		/// in InitializeComponent, such as "File properties".
		/// </summary>
		public string FilePropertiesString
		{
			set { this._explorerBarGroupFileProperties.Text = value; }
		}

		public string CameraPropertiesString
		{
			set { this._explorerBarGroupCameraProperties.Text = value; }
		}

		public string ObjectPropertiesString
		{
			set { this._explorerBarGroupImageProperties.Text = value; }
		}

		public string MeasurementAndAlarmsString
		{
			set { this._explorerBarGroupMeasurement.Text = value; }
		}

		public string MeterLinkToolTip
		{
			set { this.analysisControl1.MeterLinkToolTip = value; }
		}

		public string TextAnnotationsString
		{
			set { this._explorerBarGroupTextAnnotations.Text = value; }
		}

		public string ImageDescriptionString
		{
			set { this._explorerBarGroupImageDescription.Text = value; }
		}

		/// <summary>
		/// Sets the Voice Annotation group title; the property name is spelled as in the code.
		/// </summary>
		public string VocieAnnotationString
		{
			set { this._explorerBarGroupVoiceAnnotation.Text = value; }
		}

		/// <summary>
		/// Field label setters forward straight to the child controls; this panel keeps no copy, so
		/// the values cannot be read back from here.
		/// </summary>
		public string FileNameLabel
		{
			set { this.filePropertiesControl1.FileNameLabel = value; }
		}

		public string CreatedDateLabel
		{
			set { this.filePropertiesControl1.CreatedDateLabel = value; }
		}

		public string LastModifiedDateLabel
		{
			set { this.filePropertiesControl1.LastModifiedDateLabel = value; }
		}

		public string FileSizeLabel
		{
			set { this.filePropertiesControl1.FileSizeLabel = value; }
		}

		public string FilterLabel
		{
			set { this.cameraPropertiesControl1.FilterLabel = value; }
		}

		public string LensLabel
		{
			set { this.cameraPropertiesControl1.LensLabel = value; }
		}

		public string ModelLabel
		{
			set { this.cameraPropertiesControl1.ModelLabel = value; }
		}

		public string SerialNumberLabel
		{
			set { this.cameraPropertiesControl1.SerialNumberLabel = value; }
		}

		/// <summary>
		/// These labels are forwarded even for non-IR files; only the values are blanked by
		/// FillInformation, so the labels stay visible.
		/// </summary>
		public string EmissivityLabel
		{
			set { this.objectParametersControl1.EmissivityLabel = value; }
		}

		public string RelativeHumidityLabel
		{
			set { this.objectParametersControl1.RelativeHumidityLabel = value; }
		}

		public string ReflTempLabel
		{
			set { this.objectParametersControl1.ReflTempLabel = value; }
		}

		public string DistanceLabel
		{
			set { this.objectParametersControl1.DistanceLabel = value; }
		}

		public string AtmTempLabel
		{
			set { this.objectParametersControl1.AtmTempLabel = value; }
		}

		/// <summary>
		/// Tooltips for the voice player buttons, forwarded unchanged.
		/// </summary>
		public string PlayPauseTooltip
		{
			set { this.voiceControl1.PlayPauseTooltip = value; }
		}

		public string StopTooltip
		{
			set { this.voiceControl1.StopTooltip = value; }
		}

		/// <summary>
		/// Requires FileInformation to already describe the current file, because nothing here
		/// loads it. Sections are filled in display order: file, camera, parameters, voice,
		/// measurement, annotations and description. The whole bar is re-laid out only once, at the
		/// end.
		/// </summary>
		public void FillInformation()
		{
			this.filePropertiesControl1.FileName     = FileInformation.FileProps.fileName;
			// The created value is the date and time joined by a single space.
			this.filePropertiesControl1.CreatedDate  = FileInformation.FileProps.createdDate + " " + FileInformation.FileProps.createdTime;
			this.filePropertiesControl1.FileSize     = FileInformation.FileProps.size;
			this.filePropertiesControl1.LastModifiedDate = FileInformation.FileProps.modified;

			this.cameraPropertiesControl1.Lens         = FileInformation.CameraInfo.lens;
			this.cameraPropertiesControl1.Filter       = FileInformation.CameraInfo.filter;
			this.cameraPropertiesControl1.Model        = FileInformation.CameraInfo.model;
			this.cameraPropertiesControl1.SerialNumber = FileInformation.CameraInfo.serialNumber;
			
			// If this is a temperature image then process the Parameter information
			if (FileInformation.TypeOfFile == FileInformation.FileType.IRImage)
			{
				// Only IR images carry these parameters. The else branch writes empty strings
				// because the same child control is reused between files and would otherwise keep
				// an earlier image's values.
				this.objectParametersControl1.Emissivity       = FileInformation.Parameters.emissivity;
				this.objectParametersControl1.ReflTemp         = FileInformation.Parameters.reflTemp;
				this.objectParametersControl1.Distance         = FileInformation.Parameters.distance;
				this.objectParametersControl1.AtmTemp          = FileInformation.Parameters.atmTemp;
				this.objectParametersControl1.RelativeHumidity = FileInformation.Parameters.relHumidity;
			}
			else
			{
				// Blank out the Temperature Parameters fields if this is not a temperature image
				this.objectParametersControl1.Emissivity       = string.Empty;
				this.objectParametersControl1.ReflTemp         = string.Empty;
				this.objectParametersControl1.Distance         = string.Empty;
				this.objectParametersControl1.AtmTemp          = string.Empty;
				this.objectParametersControl1.RelativeHumidity = string.Empty;
			}

			// Playback from the previous file is stopped and closed before its file name is
			// replaced or the control is disabled.
			this.voiceControl1.Stop();
			this.voiceControl1.Close();
			// Determine if the audio file is present
			if (FileInformation.HasVoiceComment)
			{
				// Enabled only when the file has a voice comment, and in that case it is pointed
				// at the comment's file.
				this.voiceControl1.Enabled   = true;
				this.voiceControl1.FileName = FileInformation.VoiceCommentFileName;
			}
			else
			{
				this.voiceControl1.Enabled = false;
			}
			// The analysis control fills itself; its height can change, so the group is
			// re-measured with RecalcSize before the container and the group are repainted.
			this.analysisControl1.FillInformation();
			this._explorerBarGroupMeasurement.RecalcSize();
			this._controlContainerMeasurement.Refresh();
			this._explorerBarGroupMeasurement.Refresh();

			// Add the Text Annotations
			this.textAnnotationsControl1.AddTextAnnotations(FileInformation.TextComments);
			// The number of annotations changes this control's height, so the same re-measure and
			// repaint sequence as for the measurement group follows.
			this._explorerBarGroupTextAnnotations.RecalcSize();
			this._controlContainerTextAnnotations.Refresh();
			this._explorerBarGroupTextAnnotations.Refresh();

			// Process the Image Description information
			this.imageDescriptionControl1.Description = FileInformation.Description;

			// Runs after every group has its new size, so the groups restack with their current
			// heights.
			this.explorerBar1.RecalcLayout();
			this.explorerBar1.Refresh();
		}

		/// <summary>
		/// Event fired when one of the group on the ExplorerBar expands or closes
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="e">Standard, unused event arguments</param>
		private void explorerBarGroup_ExpandChange(Object sender, System.EventArgs e)
		{
			// One handler is shared by all seven groups, and it refreshes every arrow, not only
			// the sender's.
			ChangeArrow();
		}

		/// <summary>
		/// Sets the expanded or collapsed arrow on every group according to its state
		/// </summary>
		private void ChangeArrow()
		{
			// Each of the seven groups is checked on its own. The designer hides the built-in
			// expand button (ExpandButtonVisible = false), so this Image is the only expand or
			// collapse indicator a group shows.
			if (this._explorerBarGroupFileProperties.Expanded == true)
			{
				this._explorerBarGroupFileProperties.Image = BradaNo.Properties.Resources.ArrowExpanded;
			}
			else
			{
				this._explorerBarGroupFileProperties.Image = BradaNo.Properties.Resources.ArrowCollapsed;
			}

			if (this._explorerBarGroupCameraProperties.Expanded == true)
			{
				this._explorerBarGroupCameraProperties.Image = BradaNo.Properties.Resources.ArrowExpanded;
			}
			else
			{
				this._explorerBarGroupCameraProperties.Image = BradaNo.Properties.Resources.ArrowCollapsed;
			}

			if (this._explorerBarGroupImageProperties.Expanded == true)
			{
				this._explorerBarGroupImageProperties.Image = BradaNo.Properties.Resources.ArrowExpanded;
			}
			else
			{
				this._explorerBarGroupImageProperties.Image = BradaNo.Properties.Resources.ArrowCollapsed;
			}

			if (this._explorerBarGroupMeasurement.Expanded == true)
			{
				this._explorerBarGroupMeasurement.Image = BradaNo.Properties.Resources.ArrowExpanded;
			}
			else
			{
				this._explorerBarGroupMeasurement.Image = BradaNo.Properties.Resources.ArrowCollapsed;
			}

			if (this._explorerBarGroupTextAnnotations.Expanded == true)
			{
				this._explorerBarGroupTextAnnotations.Image = BradaNo.Properties.Resources.ArrowExpanded;
			}
			else
			{
				this._explorerBarGroupTextAnnotations.Image = BradaNo.Properties.Resources.ArrowCollapsed;
			}

			if (this._explorerBarGroupVoiceAnnotation.Expanded == true)
			{
				this._explorerBarGroupVoiceAnnotation.Image = BradaNo.Properties.Resources.ArrowExpanded;
			}
			else
			{
				this._explorerBarGroupVoiceAnnotation.Image = BradaNo.Properties.Resources.ArrowCollapsed;
			}

			if (this._explorerBarGroupImageDescription.Expanded == true)
			{
				this._explorerBarGroupImageDescription.Image = BradaNo.Properties.Resources.ArrowExpanded;
			}
			else
			{
				this._explorerBarGroupImageDescription.Image = BradaNo.Properties.Resources.ArrowCollapsed;
			}
		} // ChangeArrow()

		public void ClearInformation()
		{
		}

		/// <summary>
		/// InitializeComponent must run first because the group fields are null until it creates
		/// them.
		/// </summary>
		public ValvobexPG()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			// Set the event handler for when any of the ExplorerBarGroupItem are expanded.
			this._explorerBarGroupFileProperties.ExpandChange       += new System.EventHandler(explorerBarGroup_ExpandChange);
			// The handlers are attached after the designer has set Expanded = true, so that setup
			// never reached ChangeArrow; ApplyStyles sets the first arrows instead.
			this._explorerBarGroupCameraProperties.ExpandChange     += new System.EventHandler(explorerBarGroup_ExpandChange);
			this._explorerBarGroupImageProperties.ExpandChange      += new System.EventHandler(explorerBarGroup_ExpandChange);
			this._explorerBarGroupMeasurement.ExpandChange          += new System.EventHandler(explorerBarGroup_ExpandChange);
			this._explorerBarGroupTextAnnotations.ExpandChange      += new System.EventHandler(explorerBarGroup_ExpandChange);
			this._explorerBarGroupVoiceAnnotation.ExpandChange      += new System.EventHandler(explorerBarGroup_ExpandChange);
			this._explorerBarGroupImageDescription.ExpandChange     += new System.EventHandler(explorerBarGroup_ExpandChange);

			// Runs last because it styles groups that must already exist, and it sets the initial
			// arrow images.
			ApplyStyles();
		}

		/// <summary>
		/// Only disables the voice control; FillInformation enables it again when a file with a
		/// voice comment is shown.
		/// </summary>
		public void Initialize(bool readOnly, System.Resources.ResourceManager resourceManager, string language)
		{
			voiceControl1.Enabled = false;
		}

		/// <summary>
		/// Stylesheet colors and fonts override the fixed title colors set in InitializeComponent;
		/// this runs once from the constructor.
		/// </summary>
		private void ApplyStyles()
		{
			// Set the background color of the ExplorerBar
			Color color = ValvobexThemes.ParseStylesheet.GetColor("RightPanelBackground1", "Organise", "RightPanel", "Background");
			// The panel background comes from the right-panel background entry of the stylesheet.
			this.explorerBar1.BackColor = color;
			// Set the text color of the groups when they are selected
			Color textColor = ValvobexThemes.ParseStylesheet.GetColor("Separator1", "Organise", "MainToolbar", "Separator");
			// The hover (hot) title text of all seven groups reuses the main toolbar separator
			// color.
			this._explorerBarGroupCameraProperties.TitleHotStyle.TextColor = textColor;
			this._explorerBarGroupFileProperties.TitleHotStyle.TextColor = textColor;
			this._explorerBarGroupImageDescription.TitleHotStyle.TextColor = textColor;
			this._explorerBarGroupImageProperties.TitleHotStyle.TextColor = textColor;
			this._explorerBarGroupMeasurement.TitleHotStyle.TextColor = textColor;
			this._explorerBarGroupTextAnnotations.TitleHotStyle.TextColor = textColor;
			this._explorerBarGroupVoiceAnnotation.TitleHotStyle.TextColor = textColor;
			// Set the text color of the groups normally
			Font font = ValvobexThemes.ParseStylesheet.GetFontStyle("HeaderStyle", "Organise", "RightPanel", "Header", ref color);
			// The GetFontStyle call just above also writes the header text color into color
			// through its ref parameter, replacing the background color. From here on, color holds
			// the normal title text color.
			this._explorerBarGroupCameraProperties.TitleStyle.TextColor = color;
			this._explorerBarGroupFileProperties.TitleStyle.TextColor = color;
			this._explorerBarGroupImageDescription.TitleStyle.TextColor = color;
			this._explorerBarGroupImageProperties.TitleStyle.TextColor = color;
			this._explorerBarGroupMeasurement.TitleStyle.TextColor = color;
			this._explorerBarGroupTextAnnotations.TitleStyle.TextColor = color;
			this._explorerBarGroupVoiceAnnotation.TitleStyle.TextColor = color;
			// Set the font of the header
			this._explorerBarGroupCameraProperties.TitleStyle.Font = font;
			// All seven group titles share the single header font returned by the stylesheet.
			this._explorerBarGroupFileProperties.TitleStyle.Font = font;
			this._explorerBarGroupImageDescription.TitleStyle.Font = font;
			this._explorerBarGroupImageProperties.TitleStyle.Font = font;
			this._explorerBarGroupMeasurement.TitleStyle.Font = font;
			this._explorerBarGroupTextAnnotations.TitleStyle.Font = font;
			this._explorerBarGroupVoiceAnnotation.TitleStyle.Font = font;
			// Set the image of the group
			ChangeArrow();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true when Dispose() is called directly; only then are the
			// designer-tracked components released.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			// Runs in both cases; the Control base disposes child controls such as explorerBar1
			// along with their contents.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.explorerBar1 = new DevComponents.DotNetBar.ExplorerBar();
			this._explorerBarGroupFileProperties = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this._explorerBarGroupCameraProperties = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this._explorerBarGroupImageProperties = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this._explorerBarGroupMeasurement = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this._explorerBarGroupTextAnnotations = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this._explorerBarGroupImageDescription = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this._explorerBarGroupVoiceAnnotation = new DevComponents.DotNetBar.ExplorerBarGroupItem();
			this.filePropertiesControl1 = new BradaNo.FilePropertiesControl();
			this.cameraPropertiesControl1 = new BradaNo.CameraPropertiesControl();
			this.objectParametersControl1 = new BradaNo.ObjectParametersControl();
			this.analysisControl1 = new BradaNo.AnalysisControl();
			this.textAnnotationsControl1 = new BradaNo.TextAnnotationsControl();
			this.imageDescriptionControl1 = new BradaNo.ImageDescriptionControl();
			this.voiceControl1 = new BradaNo.VoiceControl();
			this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
			this.controlContainerItem2 = new DevComponents.DotNetBar.ControlContainerItem();
			this.controlContainerItem3 = new DevComponents.DotNetBar.ControlContainerItem();
			this._controlContainerMeasurement = new DevComponents.DotNetBar.ControlContainerItem();
			this._controlContainerTextAnnotations = new DevComponents.DotNetBar.ControlContainerItem();
			this.controlContainerItem4 = new DevComponents.DotNetBar.ControlContainerItem();
			this.controlContainerItem5 = new DevComponents.DotNetBar.ControlContainerItem();
			((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).BeginInit();
			this.explorerBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// explorerBar1
			// 
			this.explorerBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.explorerBar1.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.explorerBar1.BackStyle.BackColor = System.Drawing.Color.Transparent;
			this.explorerBar1.BackStyle.BackColor2 = System.Drawing.Color.Transparent;
			this.explorerBar1.BackStyle.BackColorGradientAngle = 90;
			this.explorerBar1.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBar1.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.explorerBar1.Controls.Add(this.filePropertiesControl1);
			this.explorerBar1.Controls.Add(this.cameraPropertiesControl1);
			this.explorerBar1.Controls.Add(this.objectParametersControl1);
			this.explorerBar1.Controls.Add(this.analysisControl1);
			this.explorerBar1.Controls.Add(this.textAnnotationsControl1);
			this.explorerBar1.Controls.Add(this.imageDescriptionControl1);
			this.explorerBar1.Controls.Add(this.voiceControl1);
			this.explorerBar1.Cursor = System.Windows.Forms.Cursors.Default;
			this.explorerBar1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.explorerBar1.GroupImages = null;
			this.explorerBar1.Groups.AddRange(new DevComponents.DotNetBar.BaseItem[] {
																						 this._explorerBarGroupFileProperties,
																						 this._explorerBarGroupCameraProperties,
																						 this._explorerBarGroupImageProperties,
																						 this._explorerBarGroupMeasurement,
																						 this._explorerBarGroupTextAnnotations,
																						 this._explorerBarGroupImageDescription,
																						 this._explorerBarGroupVoiceAnnotation});
			this.explorerBar1.GroupSpacing = 5;
			this.explorerBar1.Images = null;
			this.explorerBar1.Location = new System.Drawing.Point(0, 0);
			this.explorerBar1.Margin = new System.Windows.Forms.Padding(0);
			this.explorerBar1.Name = "explorerBar1";
			this.explorerBar1.Size = new System.Drawing.Size(406, 690);
			this.explorerBar1.TabIndex = 0;
			this.explorerBar1.Text = "explorerBar1";
			// 
			// _explorerBarGroupFileProperties
			// 
			// 
			// 
			// 
			this._explorerBarGroupFileProperties.BackStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.BackStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupFileProperties.BackStyle.BorderColor = System.Drawing.Color.White;
			this._explorerBarGroupFileProperties.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupFileProperties.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupFileProperties.BackStyle.CornerDiameter = 0;
			this._explorerBarGroupFileProperties.Cursor = System.Windows.Forms.Cursors.Default;
			this._explorerBarGroupFileProperties.DropShadow = false;
			this._explorerBarGroupFileProperties.ExpandBackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.ExpandBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.ExpandButtonVisible = false;
			this._explorerBarGroupFileProperties.Expanded = true;
			this._explorerBarGroupFileProperties.ExpandForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.ExpandHotBackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.ExpandHotBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.ExpandHotForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.Name = "_explorerBarGroupFileProperties";
			this._explorerBarGroupFileProperties.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
																											  this.controlContainerItem1});
			this._explorerBarGroupFileProperties.Text = "File properties";
			// 
			// 
			// 
			this._explorerBarGroupFileProperties.TitleHotStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.TitleHotStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.TitleHotStyle.CornerDiameter = 3;
			this._explorerBarGroupFileProperties.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupFileProperties.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupFileProperties.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(126)), ((System.Byte)(124)), ((System.Byte)(124)));
			// 
			// 
			// 
			this._explorerBarGroupFileProperties.TitleStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.TitleStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupFileProperties.TitleStyle.CornerDiameter = 3;
			this._explorerBarGroupFileProperties.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupFileProperties.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupFileProperties.TitleStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(63)), ((System.Byte)(61)), ((System.Byte)(61)));
			// 
			// _explorerBarGroupCameraProperties
			// 
			// 
			// 
			// 
			this._explorerBarGroupCameraProperties.BackStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupCameraProperties.BackStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupCameraProperties.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupCameraProperties.BackStyle.BorderColor = System.Drawing.Color.White;
			this._explorerBarGroupCameraProperties.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupCameraProperties.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupCameraProperties.Cursor = System.Windows.Forms.Cursors.Default;
			this._explorerBarGroupCameraProperties.DropShadow = false;
			this._explorerBarGroupCameraProperties.ExpandBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupCameraProperties.ExpandButtonVisible = false;
			this._explorerBarGroupCameraProperties.Expanded = true;
			this._explorerBarGroupCameraProperties.ExpandForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupCameraProperties.ExpandHotBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupCameraProperties.ExpandHotForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupCameraProperties.Name = "_explorerBarGroupCameraProperties";
			this._explorerBarGroupCameraProperties.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
																												this.controlContainerItem2});
			this._explorerBarGroupCameraProperties.Text = "Camera properties";
			// 
			// 
			// 
			this._explorerBarGroupCameraProperties.TitleHotStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupCameraProperties.TitleHotStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupCameraProperties.TitleHotStyle.CornerDiameter = 3;
			this._explorerBarGroupCameraProperties.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupCameraProperties.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupCameraProperties.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(126)), ((System.Byte)(124)), ((System.Byte)(124)));
			// 
			// 
			// 
			this._explorerBarGroupCameraProperties.TitleStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupCameraProperties.TitleStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupCameraProperties.TitleStyle.CornerDiameter = 3;
			this._explorerBarGroupCameraProperties.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupCameraProperties.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupCameraProperties.TitleStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(63)), ((System.Byte)(61)), ((System.Byte)(61)));
			// 
			// _explorerBarGroupImageProperties
			// 
			// 
			// 
			// 
			this._explorerBarGroupImageProperties.BackStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageProperties.BackStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageProperties.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupImageProperties.BackStyle.BorderColor = System.Drawing.Color.White;
			this._explorerBarGroupImageProperties.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupImageProperties.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupImageProperties.Cursor = System.Windows.Forms.Cursors.Default;
			this._explorerBarGroupImageProperties.DropShadow = false;
			this._explorerBarGroupImageProperties.ExpandBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageProperties.ExpandButtonVisible = false;
			this._explorerBarGroupImageProperties.Expanded = true;
			this._explorerBarGroupImageProperties.ExpandForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageProperties.ExpandHotBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageProperties.ExpandHotForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageProperties.Name = "_explorerBarGroupImageProperties";
			this._explorerBarGroupImageProperties.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
																											   this.controlContainerItem3});
			this._explorerBarGroupImageProperties.Text = "Image properties";
			// 
			// 
			// 
			this._explorerBarGroupImageProperties.TitleHotStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageProperties.TitleHotStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageProperties.TitleHotStyle.CornerDiameter = 3;
			this._explorerBarGroupImageProperties.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupImageProperties.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupImageProperties.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(126)), ((System.Byte)(124)), ((System.Byte)(124)));
			// 
			// 
			// 
			this._explorerBarGroupImageProperties.TitleStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageProperties.TitleStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageProperties.TitleStyle.CornerDiameter = 3;
			this._explorerBarGroupImageProperties.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupImageProperties.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupImageProperties.TitleStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(63)), ((System.Byte)(61)), ((System.Byte)(61)));
			// 
			// _explorerBarGroupMeasurement
			// 
			// 
			// 
			// 
			this._explorerBarGroupMeasurement.BackStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupMeasurement.BackStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupMeasurement.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupMeasurement.BackStyle.BorderColor = System.Drawing.Color.White;
			this._explorerBarGroupMeasurement.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupMeasurement.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupMeasurement.Cursor = System.Windows.Forms.Cursors.Default;
			this._explorerBarGroupMeasurement.DropShadow = false;
			this._explorerBarGroupMeasurement.ExpandBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupMeasurement.ExpandButtonVisible = false;
			this._explorerBarGroupMeasurement.Expanded = true;
			this._explorerBarGroupMeasurement.ExpandForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupMeasurement.ExpandHotBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupMeasurement.ExpandHotForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupMeasurement.Name = "_explorerBarGroupMeasurement";
			this._explorerBarGroupMeasurement.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
																											 this._controlContainerMeasurement});
			this._explorerBarGroupMeasurement.Text = "Measurement && alarms";
			// 
			// 
			// 
			this._explorerBarGroupMeasurement.TitleHotStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupMeasurement.TitleHotStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupMeasurement.TitleHotStyle.CornerDiameter = 3;
			this._explorerBarGroupMeasurement.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupMeasurement.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupMeasurement.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(126)), ((System.Byte)(124)), ((System.Byte)(124)));
			// 
			// 
			// 
			this._explorerBarGroupMeasurement.TitleStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupMeasurement.TitleStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupMeasurement.TitleStyle.CornerDiameter = 3;
			this._explorerBarGroupMeasurement.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupMeasurement.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupMeasurement.TitleStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(63)), ((System.Byte)(61)), ((System.Byte)(61)));
			// 
			// _explorerBarGroupTextAnnotations
			// 
			// 
			// 
			// 
			this._explorerBarGroupTextAnnotations.BackStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupTextAnnotations.BackStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupTextAnnotations.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupTextAnnotations.BackStyle.BorderColor = System.Drawing.Color.White;
			this._explorerBarGroupTextAnnotations.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupTextAnnotations.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupTextAnnotations.Cursor = System.Windows.Forms.Cursors.Default;
			this._explorerBarGroupTextAnnotations.DropShadow = false;
			this._explorerBarGroupTextAnnotations.ExpandBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupTextAnnotations.ExpandButtonVisible = false;
			this._explorerBarGroupTextAnnotations.Expanded = true;
			this._explorerBarGroupTextAnnotations.ExpandForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupTextAnnotations.ExpandHotBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupTextAnnotations.ExpandHotForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupTextAnnotations.Name = "_explorerBarGroupTextAnnotations";
			this._explorerBarGroupTextAnnotations.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
																											   this._controlContainerTextAnnotations});
			this._explorerBarGroupTextAnnotations.Text = "Text annotations";
			// 
			// 
			// 
			this._explorerBarGroupTextAnnotations.TitleHotStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupTextAnnotations.TitleHotStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupTextAnnotations.TitleHotStyle.CornerDiameter = 3;
			this._explorerBarGroupTextAnnotations.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupTextAnnotations.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupTextAnnotations.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(126)), ((System.Byte)(124)), ((System.Byte)(124)));
			// 
			// 
			// 
			this._explorerBarGroupTextAnnotations.TitleStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupTextAnnotations.TitleStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupTextAnnotations.TitleStyle.CornerDiameter = 3;
			this._explorerBarGroupTextAnnotations.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupTextAnnotations.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupTextAnnotations.TitleStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(63)), ((System.Byte)(61)), ((System.Byte)(61)));
			// 
			// _explorerBarGroupImageDescription
			// 
			// 
			// 
			// 
			this._explorerBarGroupImageDescription.BackStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageDescription.BackStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageDescription.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupImageDescription.BackStyle.BorderColor = System.Drawing.Color.White;
			this._explorerBarGroupImageDescription.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupImageDescription.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupImageDescription.Cursor = System.Windows.Forms.Cursors.Default;
			this._explorerBarGroupImageDescription.DropShadow = false;
			this._explorerBarGroupImageDescription.ExpandBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageDescription.ExpandButtonVisible = false;
			this._explorerBarGroupImageDescription.Expanded = true;
			this._explorerBarGroupImageDescription.ExpandForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageDescription.ExpandHotBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageDescription.ExpandHotForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageDescription.Name = "_explorerBarGroupImageDescription";
			this._explorerBarGroupImageDescription.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
																												this.controlContainerItem4});
			this._explorerBarGroupImageDescription.Text = "Image description";
			// 
			// 
			// 
			this._explorerBarGroupImageDescription.TitleHotStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageDescription.TitleHotStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageDescription.TitleHotStyle.CornerDiameter = 3;
			this._explorerBarGroupImageDescription.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupImageDescription.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupImageDescription.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(126)), ((System.Byte)(124)), ((System.Byte)(124)));
			// 
			// 
			// 
			this._explorerBarGroupImageDescription.TitleStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageDescription.TitleStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupImageDescription.TitleStyle.CornerDiameter = 3;
			this._explorerBarGroupImageDescription.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupImageDescription.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupImageDescription.TitleStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(63)), ((System.Byte)(61)), ((System.Byte)(61)));
			// 
			// _explorerBarGroupVoiceAnnotation
			// 
			// 
			// 
			// 
			this._explorerBarGroupVoiceAnnotation.BackStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupVoiceAnnotation.BackStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupVoiceAnnotation.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupVoiceAnnotation.BackStyle.BorderColor = System.Drawing.Color.White;
			this._explorerBarGroupVoiceAnnotation.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupVoiceAnnotation.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this._explorerBarGroupVoiceAnnotation.Cursor = System.Windows.Forms.Cursors.Default;
			this._explorerBarGroupVoiceAnnotation.DropShadow = false;
			this._explorerBarGroupVoiceAnnotation.ExpandBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupVoiceAnnotation.ExpandButtonVisible = false;
			this._explorerBarGroupVoiceAnnotation.Expanded = true;
			this._explorerBarGroupVoiceAnnotation.ExpandForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupVoiceAnnotation.ExpandHotBorderColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupVoiceAnnotation.ExpandHotForeColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupVoiceAnnotation.Name = "_explorerBarGroupVoiceAnnotation";
			this._explorerBarGroupVoiceAnnotation.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
																											  this.controlContainerItem5});
			this._explorerBarGroupVoiceAnnotation.Text = "Voice Annotation";
			// 
			// 
			// 
			this._explorerBarGroupVoiceAnnotation.TitleHotStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupVoiceAnnotation.TitleHotStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupVoiceAnnotation.TitleHotStyle.CornerDiameter = 3;
			this._explorerBarGroupVoiceAnnotation.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupVoiceAnnotation.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupVoiceAnnotation.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(126)), ((System.Byte)(124)), ((System.Byte)(124)));
			// 
			// 
			// 
			this._explorerBarGroupVoiceAnnotation.TitleStyle.BackColor = System.Drawing.Color.Transparent;
			this._explorerBarGroupVoiceAnnotation.TitleStyle.BackColor2 = System.Drawing.Color.Transparent;
			this._explorerBarGroupVoiceAnnotation.TitleStyle.CornerDiameter = 3;
			this._explorerBarGroupVoiceAnnotation.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupVoiceAnnotation.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
			this._explorerBarGroupVoiceAnnotation.TitleStyle.TextColor = System.Drawing.Color.FromArgb(((System.Byte)(63)), ((System.Byte)(61)), ((System.Byte)(61)));
			// 
			// filePropertiesControl1
			// 
			this.filePropertiesControl1.AutoSize = true;
			this.filePropertiesControl1.BackColor = System.Drawing.Color.Transparent;
			this.filePropertiesControl1.ForeColor = System.Drawing.Color.Transparent;
			this.filePropertiesControl1.Location = new System.Drawing.Point(10, 36);
			this.filePropertiesControl1.Name = "filePropertiesControl1";
			this.filePropertiesControl1.Size = new System.Drawing.Size(386, 80);
			this.filePropertiesControl1.TabIndex = 1;
			// 
			// cameraPropertiesControl1
			// 
			this.cameraPropertiesControl1.BackColor = System.Drawing.Color.Transparent;
			this.cameraPropertiesControl1.ForeColor = System.Drawing.Color.Transparent;
			this.cameraPropertiesControl1.Location = new System.Drawing.Point(10, 156);
			this.cameraPropertiesControl1.Name = "cameraPropertiesControl1";
			this.cameraPropertiesControl1.Size = new System.Drawing.Size(386, 87);
			this.cameraPropertiesControl1.TabIndex = 1;
			// 
			// objectParametersControl1
			// 
			this.objectParametersControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.objectParametersControl1.BackColor = System.Drawing.Color.Transparent;
			this.objectParametersControl1.ForeColor = System.Drawing.Color.Transparent;
			this.objectParametersControl1.Location = new System.Drawing.Point(10, 276);
			this.objectParametersControl1.Name = "objectParametersControl1";
			this.objectParametersControl1.Size = new System.Drawing.Size(386, 107);
			this.objectParametersControl1.TabIndex = 1;
			// 
			// analysisControl1
			// 
			this.analysisControl1.BackColor = System.Drawing.Color.Transparent;
			this.analysisControl1.ForeColor = System.Drawing.Color.Transparent;
			this.analysisControl1.Location = new System.Drawing.Point(10, 420);
			this.analysisControl1.MeterLinkToolTip = null;
			this.analysisControl1.Name = "analysisControl1";
			this.analysisControl1.Size = new System.Drawing.Size(386, 10);
			this.analysisControl1.TabIndex = 2;
			// 
			// textAnnotationsControl1
			// 
			this.textAnnotationsControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.textAnnotationsControl1.BackColor = System.Drawing.Color.Transparent;
			this.textAnnotationsControl1.ForeColor = System.Drawing.Color.Transparent;
			this.textAnnotationsControl1.Location = new System.Drawing.Point(10, 469);
			this.textAnnotationsControl1.Name = "textAnnotationsControl1";
			this.textAnnotationsControl1.Size = new System.Drawing.Size(386, 14);
			this.textAnnotationsControl1.TabIndex = 3;
			// 
			// imageDescriptionControl1
			// 
			this.imageDescriptionControl1.BackColor = System.Drawing.Color.Transparent;
			this.imageDescriptionControl1.ForeColor = System.Drawing.Color.Transparent;
			this.imageDescriptionControl1.Location = new System.Drawing.Point(10, 518);
			this.imageDescriptionControl1.Name = "imageDescriptionControl1";
			this.imageDescriptionControl1.Size = new System.Drawing.Size(386, 38);
			this.imageDescriptionControl1.TabIndex = 4;
			// 
			// voiceControl1
			// 
			this.voiceControl1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(214)), ((System.Byte)(214)), ((System.Byte)(214)));
			this.voiceControl1.ForeColor = System.Drawing.Color.Black;
			this.voiceControl1.Location = new System.Drawing.Point(10, 589);
			this.voiceControl1.Margin = new System.Windows.Forms.Padding(0);
			this.voiceControl1.Name = "voiceControl1";
			this.voiceControl1.Size = new System.Drawing.Size(386, 31);
			this.voiceControl1.TabIndex = 5;
			// 
			// controlContainerItem1
			// 
			this.controlContainerItem1.AllowItemResize = true;
			this.controlContainerItem1.Control = this.filePropertiesControl1;
			this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem1.Name = "controlContainerItem1";
			this.controlContainerItem1.Text = "controlContainerItem1";
			// 
			// controlContainerItem2
			// 
			this.controlContainerItem2.AllowItemResize = true;
			this.controlContainerItem2.Control = this.cameraPropertiesControl1;
			this.controlContainerItem2.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem2.Name = "controlContainerItem2";
			this.controlContainerItem2.Text = "controlContainerItem2";
			// 
			// controlContainerItem3
			// 
			this.controlContainerItem3.AllowItemResize = true;
			this.controlContainerItem3.Control = this.objectParametersControl1;
			this.controlContainerItem3.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem3.Name = "controlContainerItem3";
			this.controlContainerItem3.Text = "controlContainerItem3";
			// 
			// _controlContainerMeasurement
			// 
			this._controlContainerMeasurement.AllowItemResize = true;
			this._controlContainerMeasurement.Control = this.analysisControl1;
			this._controlContainerMeasurement.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this._controlContainerMeasurement.Name = "_controlContainerMeasurement";
			this._controlContainerMeasurement.Text = "controlContainerItem4";
			// 
			// _controlContainerTextAnnotations
			// 
			this._controlContainerTextAnnotations.AllowItemResize = true;
			this._controlContainerTextAnnotations.Control = this.textAnnotationsControl1;
			this._controlContainerTextAnnotations.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this._controlContainerTextAnnotations.Name = "_controlContainerTextAnnotations";
			this._controlContainerTextAnnotations.Text = "controlContainerItem4";
			// 
			// controlContainerItem4
			// 
			this.controlContainerItem4.AllowItemResize = true;
			this.controlContainerItem4.Control = this.imageDescriptionControl1;
			this.controlContainerItem4.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem4.Name = "controlContainerItem4";
			this.controlContainerItem4.Text = "controlContainerItem4";
			// 
			// controlContainerItem5
			// 
			this.controlContainerItem5.AllowItemResize = true;
			this.controlContainerItem5.Control = this.voiceControl1;
			this.controlContainerItem5.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem5.Name = "controlContainerItem5";
			this.controlContainerItem5.Stretch = true;
			this.controlContainerItem5.Text = "controlContainerItem5";
			// 
			// ValvobexPG
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.explorerBar1);
			this.Name = "ValvobexPG";
			this.Size = new System.Drawing.Size(406, 690);
			((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).EndInit();
			this.explorerBar1.ResumeLayout(false);
			this.explorerBar1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
