namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
  public partial class SvgElementControl : System.Windows.Forms.UserControl
  {
    private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SvgElementControl));
            this.lineGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label58 = new System.Windows.Forms.Label();
            this.miterLimitUpDown = new System.Windows.Forms.NumericUpDown();
            this.lineJoinComboBox = new System.Windows.Forms.ComboBox();
            this.lineCapComboBox = new System.Windows.Forms.ComboBox();
            this.label57 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.markerEndComboBox = new System.Windows.Forms.ComboBox();
            this.markerStartComboBox = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.strokeOpacityUpDown = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.strokeDashOffsetUpDown = new System.Windows.Forms.NumericUpDown();
            this.strokeDashArrayComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.strokeWidthUpDown = new System.Windows.Forms.NumericUpDown();
            this.selectStrokeColorButton = new System.Windows.Forms.Button();
            this.strokeColorPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.transformGroupBox = new System.Windows.Forms.GroupBox();
            this.transformOrderDownButton = new System.Windows.Forms.Button();
            this.buttonsImageList = new System.Windows.Forms.ImageList(this.components);
            this.transformOrderUpButton = new System.Windows.Forms.Button();
            this.transformOrderListBox = new System.Windows.Forms.ListBox();
            this.label52 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.scaleUpDown = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.rotateUpDown = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.translateYUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.translateXUpDown = new System.Windows.Forms.NumericUpDown();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.positionTabPage = new System.Windows.Forms.TabPage();
            this.positionGroupBox = new System.Windows.Forms.GroupBox();
            this.circlePositionPanel = new System.Windows.Forms.Panel();
            this.radiusYUpDown = new System.Windows.Forms.NumericUpDown();
            this.centrePointXUpDown = new System.Windows.Forms.NumericUpDown();
            this.label44 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.centrePointYUpDown = new System.Windows.Forms.NumericUpDown();
            this.label54 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.radiusXUpDown = new System.Windows.Forms.NumericUpDown();
            this.moveGroupBox = new System.Windows.Forms.GroupBox();
            this.moveValueUpDown = new System.Windows.Forms.NumericUpDown();
            this.moveDownButton = new System.Windows.Forms.Button();
            this.moveRightButton = new System.Windows.Forms.Button();
            this.moveLeftButton = new System.Windows.Forms.Button();
            this.moveUpButton = new System.Windows.Forms.Button();
            this.linePositionPanel = new System.Windows.Forms.Panel();
            this.destinationPointYUpDown = new System.Windows.Forms.NumericUpDown();
            this.sourcePointXUpDown = new System.Windows.Forms.NumericUpDown();
            this.sourcePointYUpDown = new System.Windows.Forms.NumericUpDown();
            this.destinationPointXUpDown = new System.Windows.Forms.NumericUpDown();
            this.label50 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.rectangleTextPositionPanel = new System.Windows.Forms.Panel();
            this.positionYUpDown = new System.Windows.Forms.NumericUpDown();
            this.positionXUpDown = new System.Windows.Forms.NumericUpDown();
            this.label39 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.heightUpDown = new System.Windows.Forms.NumericUpDown();
            this.label34 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.widthUpDown = new System.Windows.Forms.NumericUpDown();
            this.pathGroupBox = new System.Windows.Forms.GroupBox();
            this.pathSetButton = new System.Windows.Forms.Button();
            this.pathTextBox = new System.Windows.Forms.TextBox();
            this.removePathItemButton = new System.Windows.Forms.Button();
            this.pathListView = new System.Windows.Forms.ListView();
            this.typeColumn = new System.Windows.Forms.ColumnHeader();
            this.valueColumn = new System.Windows.Forms.ColumnHeader();
            this.addPathItemButton = new System.Windows.Forms.Button();
            this.label51 = new System.Windows.Forms.Label();
            this.lineTabPage = new System.Windows.Forms.TabPage();
            this.fillTabPage = new System.Windows.Forms.TabPage();
            this.fillGroupBox = new System.Windows.Forms.GroupBox();
            this.fillPatternGroupBox = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.fillPatternComboBox = new System.Windows.Forms.ComboBox();
            this.fillPatternRadioButton = new System.Windows.Forms.RadioButton();
            this.fillNoneRadioButton = new System.Windows.Forms.RadioButton();
            this.fillGradientGoupBox = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.fillGradientComboBox = new System.Windows.Forms.ComboBox();
            this.fillColorGroupBox = new System.Windows.Forms.GroupBox();
            this.selectFillColorButton = new System.Windows.Forms.Button();
            this.fillColorPanel = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.fillGradientRadioButton = new System.Windows.Forms.RadioButton();
            this.fillColorRadioButton = new System.Windows.Forms.RadioButton();
            this.fillOpacityUpDown = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.fontTabPage = new System.Windows.Forms.TabPage();
            this.fontGroupBox = new System.Windows.Forms.GroupBox();
            this.isDynamicCheckBox = new System.Windows.Forms.CheckBox();
            this.textComboBox = new System.Windows.Forms.ComboBox();
            this.elementPathLabel = new System.Windows.Forms.Label();
            this.textDecorationComboBox = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.textAnchorComboBox = new System.Windows.Forms.ComboBox();
            this.fontWeightComboBox = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.fontStyleComboBox = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.fontSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.selectFontColorButton = new System.Windows.Forms.Button();
            this.fontColorPanel = new System.Windows.Forms.Panel();
            this.label37 = new System.Windows.Forms.Label();
            this.transformTabPage = new System.Windows.Forms.TabPage();
            this.generalGroupBox = new System.Windows.Forms.GroupBox();
            this.animationTextBox = new System.Windows.Forms.TextBox();
            this.animationLabel = new System.Windows.Forms.Label();
            this.hyperlinkTextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.specialTabPage = new System.Windows.Forms.TabPage();
            this.analogPropertiesGroupBox = new System.Windows.Forms.GroupBox();
            this.ticksGroupBox = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.minorScaleUpDown = new System.Windows.Forms.NumericUpDown();
            this.majorScaleUpDown = new System.Windows.Forms.NumericUpDown();
            this.scaleMaxUpDown = new System.Windows.Forms.NumericUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.valueUpDown = new System.Windows.Forms.NumericUpDown();
            this.label20 = new System.Windows.Forms.Label();
            this.unitTextBox = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.noSpecialPropertiesLabel = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.numericUpDown10 = new System.Windows.Forms.NumericUpDown();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.numericUpDown11 = new System.Windows.Forms.NumericUpDown();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.numericUpDown12 = new System.Windows.Forms.NumericUpDown();
            this.button6 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label30 = new System.Windows.Forms.Label();
            this.lineGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.miterLimitUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.strokeOpacityUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.strokeDashOffsetUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.strokeWidthUpDown)).BeginInit();
            this.transformGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scaleUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotateUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.translateYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.translateXUpDown)).BeginInit();
            this.tabControl.SuspendLayout();
            this.positionTabPage.SuspendLayout();
            this.positionGroupBox.SuspendLayout();
            this.circlePositionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radiusYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.centrePointXUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.centrePointYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radiusXUpDown)).BeginInit();
            this.moveGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.moveValueUpDown)).BeginInit();
            this.linePositionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.destinationPointYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourcePointXUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourcePointYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.destinationPointXUpDown)).BeginInit();
            this.rectangleTextPositionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.positionYUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.positionXUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthUpDown)).BeginInit();
            this.pathGroupBox.SuspendLayout();
            this.lineTabPage.SuspendLayout();
            this.fillTabPage.SuspendLayout();
            this.fillGroupBox.SuspendLayout();
            this.fillPatternGroupBox.SuspendLayout();
            this.fillGradientGoupBox.SuspendLayout();
            this.fillColorGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fillOpacityUpDown)).BeginInit();
            this.fontTabPage.SuspendLayout();
            this.fontGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fontSizeUpDown)).BeginInit();
            this.transformTabPage.SuspendLayout();
            this.generalGroupBox.SuspendLayout();
            this.specialTabPage.SuspendLayout();
            this.analogPropertiesGroupBox.SuspendLayout();
            this.ticksGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minorScaleUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.majorScaleUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleMaxUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown12)).BeginInit();
            this.SuspendLayout();
            // 
            // lineGroupBox
            // 
            this.lineGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lineGroupBox.Controls.Add(this.groupBox1);
            this.lineGroupBox.Controls.Add(this.markerEndComboBox);
            this.lineGroupBox.Controls.Add(this.markerStartComboBox);
            this.lineGroupBox.Controls.Add(this.label7);
            this.lineGroupBox.Controls.Add(this.label6);
            this.lineGroupBox.Controls.Add(this.strokeOpacityUpDown);
            this.lineGroupBox.Controls.Add(this.label5);
            this.lineGroupBox.Controls.Add(this.label4);
            this.lineGroupBox.Controls.Add(this.strokeDashOffsetUpDown);
            this.lineGroupBox.Controls.Add(this.strokeDashArrayComboBox);
            this.lineGroupBox.Controls.Add(this.label3);
            this.lineGroupBox.Controls.Add(this.label2);
            this.lineGroupBox.Controls.Add(this.strokeWidthUpDown);
            this.lineGroupBox.Controls.Add(this.selectStrokeColorButton);
            this.lineGroupBox.Controls.Add(this.strokeColorPanel);
            this.lineGroupBox.Controls.Add(this.label1);
            this.lineGroupBox.Location = new System.Drawing.Point(6, 6);
            this.lineGroupBox.Name = "lineGroupBox";
            this.lineGroupBox.Size = new System.Drawing.Size(623, 464);
            this.lineGroupBox.TabIndex = 0;
            this.lineGroupBox.TabStop = false;
            this.lineGroupBox.Text = "Linien und Rahmen";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.label58);
            this.groupBox1.Controls.Add(this.miterLimitUpDown);
            this.groupBox1.Controls.Add(this.lineJoinComboBox);
            this.groupBox1.Controls.Add(this.lineCapComboBox);
            this.groupBox1.Controls.Add(this.label57);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Location = new System.Drawing.Point(9, 99);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(608, 56);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Linienverbindung";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(459, 22);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(31, 13);
            this.label58.TabIndex = 4;
            this.label58.Text = "Limit:";
            // 
            // miterLimitUpDown
            // 
            this.miterLimitUpDown.DecimalPlaces = 1;
            this.miterLimitUpDown.Location = new System.Drawing.Point(522, 20);
            this.miterLimitUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.miterLimitUpDown.Name = "miterLimitUpDown";
            this.miterLimitUpDown.Size = new System.Drawing.Size(58, 20);
            this.miterLimitUpDown.TabIndex = 5;
            this.miterLimitUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.miterLimitUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.miterLimitUpDown.ValueChanged += new System.EventHandler(this.miterLimitUpDown_ValueChanged);
            // 
            // lineJoinComboBox
            // 
            this.lineJoinComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lineJoinComboBox.FormattingEnabled = true;
            this.lineJoinComboBox.Location = new System.Drawing.Point(324, 19);
            this.lineJoinComboBox.Name = "lineJoinComboBox";
            this.lineJoinComboBox.Size = new System.Drawing.Size(110, 21);
            this.lineJoinComboBox.TabIndex = 3;
            this.lineJoinComboBox.SelectedIndexChanged += new System.EventHandler(this.lineJoinComboBox_SelectedIndexChanged);
            // 
            // lineCapComboBox
            // 
            this.lineCapComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lineCapComboBox.FormattingEnabled = true;
            this.lineCapComboBox.Location = new System.Drawing.Point(85, 19);
            this.lineCapComboBox.Name = "lineCapComboBox";
            this.lineCapComboBox.Size = new System.Drawing.Size(110, 21);
            this.lineCapComboBox.TabIndex = 1;
            this.lineCapComboBox.SelectedIndexChanged += new System.EventHandler(this.lineCapComboBox_SelectedIndexChanged);
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(6, 22);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(49, 13);
            this.label57.TabIndex = 0;
            this.label57.Text = "LineCap:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(214, 22);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(49, 13);
            this.label17.TabIndex = 2;
            this.label17.Text = "LineJoin:";
            // 
            // markerEndComboBox
            // 
            this.markerEndComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.markerEndComboBox.FormattingEnabled = true;
            this.markerEndComboBox.Location = new System.Drawing.Point(333, 72);
            this.markerEndComboBox.Name = "markerEndComboBox";
            this.markerEndComboBox.Size = new System.Drawing.Size(110, 21);
            this.markerEndComboBox.TabIndex = 14;
            this.markerEndComboBox.SelectedIndexChanged += new System.EventHandler(this.markerEndComboBox_SelectedIndexChanged);
            // 
            // markerStartComboBox
            // 
            this.markerStartComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.markerStartComboBox.FormattingEnabled = true;
            this.markerStartComboBox.Location = new System.Drawing.Point(333, 45);
            this.markerStartComboBox.Name = "markerStartComboBox";
            this.markerStartComboBox.Size = new System.Drawing.Size(110, 21);
            this.markerStartComboBox.TabIndex = 10;
            this.markerStartComboBox.SelectedIndexChanged += new System.EventHandler(this.markerStartComboBox_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(223, 75);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Linienende:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(223, 48);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Linienanfang:";
            // 
            // strokeOpacityUpDown
            // 
            this.strokeOpacityUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.strokeOpacityUpDown.Location = new System.Drawing.Point(94, 75);
            this.strokeOpacityUpDown.Name = "strokeOpacityUpDown";
            this.strokeOpacityUpDown.Size = new System.Drawing.Size(76, 20);
            this.strokeOpacityUpDown.TabIndex = 12;
            this.strokeOpacityUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.strokeOpacityUpDown.ValueChanged += new System.EventHandler(this.strokeOpacityUpDown_ValueChanged);
            this.strokeOpacityUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.strokeOpacityUpDown_KeyDown);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 77);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Transparenz (%):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(468, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Offset:";
            // 
            // strokeDashOffsetUpDown
            // 
            this.strokeDashOffsetUpDown.Location = new System.Drawing.Point(531, 19);
            this.strokeDashOffsetUpDown.Name = "strokeDashOffsetUpDown";
            this.strokeDashOffsetUpDown.Size = new System.Drawing.Size(58, 20);
            this.strokeDashOffsetUpDown.TabIndex = 6;
            this.strokeDashOffsetUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.strokeDashOffsetUpDown.ValueChanged += new System.EventHandler(this.strokeDashOffsetUpDown_ValueChanged);
            this.strokeDashOffsetUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.strokeDashOffsetUpDown_KeyDown);
            // 
            // strokeDashArrayComboBox
            // 
            this.strokeDashArrayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.strokeDashArrayComboBox.FormattingEnabled = true;
            this.strokeDashArrayComboBox.Location = new System.Drawing.Point(333, 18);
            this.strokeDashArrayComboBox.Name = "strokeDashArrayComboBox";
            this.strokeDashArrayComboBox.Size = new System.Drawing.Size(110, 21);
            this.strokeDashArrayComboBox.TabIndex = 4;
            this.strokeDashArrayComboBox.SelectedIndexChanged += new System.EventHandler(this.strokeDashArrayComboBox_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(223, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Linienart:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Linienstärke:";
            // 
            // strokeWidthUpDown
            // 
            this.strokeWidthUpDown.DecimalPlaces = 1;
            this.strokeWidthUpDown.Location = new System.Drawing.Point(94, 49);
            this.strokeWidthUpDown.Name = "strokeWidthUpDown";
            this.strokeWidthUpDown.Size = new System.Drawing.Size(76, 20);
            this.strokeWidthUpDown.TabIndex = 8;
            this.strokeWidthUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.strokeWidthUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.strokeWidthUpDown.ValueChanged += new System.EventHandler(this.strokeWidthUpDown_ValueChanged);
            this.strokeWidthUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.strokeWidthUpDown_KeyDown);
            // 
            // selectStrokeColorButton
            // 
            this.selectStrokeColorButton.Location = new System.Drawing.Point(142, 19);
            this.selectStrokeColorButton.Name = "selectStrokeColorButton";
            this.selectStrokeColorButton.Size = new System.Drawing.Size(28, 23);
            this.selectStrokeColorButton.TabIndex = 2;
            this.selectStrokeColorButton.Text = "...";
            this.selectStrokeColorButton.UseVisualStyleBackColor = true;
            this.selectStrokeColorButton.Click += new System.EventHandler(this.selectStrokeColorButton_Click);
            // 
            // strokeColorPanel
            // 
            this.strokeColorPanel.BackColor = System.Drawing.Color.Black;
            this.strokeColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.strokeColorPanel.Location = new System.Drawing.Point(94, 19);
            this.strokeColorPanel.Name = "strokeColorPanel";
            this.strokeColorPanel.Size = new System.Drawing.Size(42, 23);
            this.strokeColorPanel.TabIndex = 1;
            this.strokeColorPanel.DoubleClick += new System.EventHandler(this.strokeColorPanel_DoubleClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Linienfarbe:";
            // 
            // transformGroupBox
            // 
            this.transformGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.transformGroupBox.Controls.Add(this.transformOrderDownButton);
            this.transformGroupBox.Controls.Add(this.transformOrderUpButton);
            this.transformGroupBox.Controls.Add(this.transformOrderListBox);
            this.transformGroupBox.Controls.Add(this.label52);
            this.transformGroupBox.Controls.Add(this.label11);
            this.transformGroupBox.Controls.Add(this.scaleUpDown);
            this.transformGroupBox.Controls.Add(this.label12);
            this.transformGroupBox.Controls.Add(this.rotateUpDown);
            this.transformGroupBox.Controls.Add(this.label10);
            this.transformGroupBox.Controls.Add(this.translateYUpDown);
            this.transformGroupBox.Controls.Add(this.label9);
            this.transformGroupBox.Controls.Add(this.label8);
            this.transformGroupBox.Controls.Add(this.translateXUpDown);
            this.transformGroupBox.Location = new System.Drawing.Point(3, 3);
            this.transformGroupBox.Name = "transformGroupBox";
            this.transformGroupBox.Size = new System.Drawing.Size(629, 157);
            this.transformGroupBox.TabIndex = 0;
            this.transformGroupBox.TabStop = false;
            this.transformGroupBox.Text = "Transformation";
            // 
            // transformOrderDownButton
            // 
            this.transformOrderDownButton.ImageIndex = 1;
            this.transformOrderDownButton.ImageList = this.buttonsImageList;
            this.transformOrderDownButton.Location = new System.Drawing.Point(264, 122);
            this.transformOrderDownButton.Name = "transformOrderDownButton";
            this.transformOrderDownButton.Size = new System.Drawing.Size(24, 24);
            this.transformOrderDownButton.TabIndex = 12;
            this.transformOrderDownButton.UseVisualStyleBackColor = true;
            this.transformOrderDownButton.Click += new System.EventHandler(this.transformOrderDownButton_Click);
            // 
            // buttonsImageList
            // 
            this.buttonsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("buttonsImageList.ImageStream")));
            this.buttonsImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.buttonsImageList.Images.SetKeyName(0, "MoveUp");
            this.buttonsImageList.Images.SetKeyName(1, "MoveDown");
            this.buttonsImageList.Images.SetKeyName(2, "MoveLeft");
            this.buttonsImageList.Images.SetKeyName(3, "MoveRight");
            // 
            // transformOrderUpButton
            // 
            this.transformOrderUpButton.ImageIndex = 0;
            this.transformOrderUpButton.ImageList = this.buttonsImageList;
            this.transformOrderUpButton.Location = new System.Drawing.Point(264, 93);
            this.transformOrderUpButton.Name = "transformOrderUpButton";
            this.transformOrderUpButton.Size = new System.Drawing.Size(24, 24);
            this.transformOrderUpButton.TabIndex = 11;
            this.transformOrderUpButton.UseVisualStyleBackColor = true;
            this.transformOrderUpButton.Click += new System.EventHandler(this.transformOrderUpButton_Click);
            // 
            // transformOrderListBox
            // 
            this.transformOrderListBox.FormattingEnabled = true;
            this.transformOrderListBox.Items.AddRange(new object[] {
            "Verschieben",
            "Drehen",
            "Skalieren"});
            this.transformOrderListBox.Location = new System.Drawing.Point(117, 93);
            this.transformOrderListBox.Name = "transformOrderListBox";
            this.transformOrderListBox.Size = new System.Drawing.Size(141, 56);
            this.transformOrderListBox.TabIndex = 10;
            this.transformOrderListBox.SelectedIndexChanged += new System.EventHandler(this.transformOrderListBox_SelectedIndexChanged);
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(15, 93);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(67, 13);
            this.label52.TabIndex = 9;
            this.label52.Text = "Reihenfolge:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(15, 68);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(54, 13);
            this.label11.TabIndex = 7;
            this.label11.Text = "Skalieren:";
            // 
            // scaleUpDown
            // 
            this.scaleUpDown.DecimalPlaces = 1;
            this.scaleUpDown.Location = new System.Drawing.Point(117, 66);
            this.scaleUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.scaleUpDown.Name = "scaleUpDown";
            this.scaleUpDown.Size = new System.Drawing.Size(50, 20);
            this.scaleUpDown.TabIndex = 8;
            this.scaleUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.scaleUpDown.ValueChanged += new System.EventHandler(this.scaleUpDown_ValueChanged);
            this.scaleUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scaleUpDown_KeyDown);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(15, 42);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(45, 13);
            this.label12.TabIndex = 5;
            this.label12.Text = "Drehen:";
            // 
            // rotateUpDown
            // 
            this.rotateUpDown.Increment = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.rotateUpDown.Location = new System.Drawing.Point(117, 40);
            this.rotateUpDown.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.rotateUpDown.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.rotateUpDown.Name = "rotateUpDown";
            this.rotateUpDown.Size = new System.Drawing.Size(50, 20);
            this.rotateUpDown.TabIndex = 6;
            this.rotateUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.rotateUpDown.ValueChanged += new System.EventHandler(this.rotateUpDown_ValueChanged);
            this.rotateUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rotateUpDown_KeyDown);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(187, 16);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(15, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "y:";
            // 
            // translateYUpDown
            // 
            this.translateYUpDown.DecimalPlaces = 1;
            this.translateYUpDown.Location = new System.Drawing.Point(208, 14);
            this.translateYUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.translateYUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.translateYUpDown.Name = "translateYUpDown";
            this.translateYUpDown.Size = new System.Drawing.Size(50, 20);
            this.translateYUpDown.TabIndex = 4;
            this.translateYUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.translateYUpDown.ValueChanged += new System.EventHandler(this.translateYUpDown_ValueChanged);
            this.translateYUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.translateYUpDown_KeyDown);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(96, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(15, 13);
            this.label9.TabIndex = 1;
            this.label9.Text = "x:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 16);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(69, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Verschieben:";
            // 
            // translateXUpDown
            // 
            this.translateXUpDown.DecimalPlaces = 1;
            this.translateXUpDown.Location = new System.Drawing.Point(117, 14);
            this.translateXUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.translateXUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.translateXUpDown.Name = "translateXUpDown";
            this.translateXUpDown.Size = new System.Drawing.Size(50, 20);
            this.translateXUpDown.TabIndex = 2;
            this.translateXUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.translateXUpDown.ValueChanged += new System.EventHandler(this.translateXUpDown_ValueChanged);
            this.translateXUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.translateXUpDown_KeyDown);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.positionTabPage);
            this.tabControl.Controls.Add(this.lineTabPage);
            this.tabControl.Controls.Add(this.fillTabPage);
            this.tabControl.Controls.Add(this.fontTabPage);
            this.tabControl.Controls.Add(this.transformTabPage);
            this.tabControl.Controls.Add(this.specialTabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(643, 502);
            this.tabControl.TabIndex = 0;
            // 
            // positionTabPage
            // 
            this.positionTabPage.Controls.Add(this.positionGroupBox);
            this.positionTabPage.Controls.Add(this.pathGroupBox);
            this.positionTabPage.Location = new System.Drawing.Point(4, 22);
            this.positionTabPage.Name = "positionTabPage";
            this.positionTabPage.Size = new System.Drawing.Size(635, 476);
            this.positionTabPage.TabIndex = 3;
            this.positionTabPage.Text = "Position und Größe";
            this.positionTabPage.UseVisualStyleBackColor = true;
            // 
            // positionGroupBox
            // 
            this.positionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.positionGroupBox.Controls.Add(this.circlePositionPanel);
            this.positionGroupBox.Controls.Add(this.moveGroupBox);
            this.positionGroupBox.Controls.Add(this.linePositionPanel);
            this.positionGroupBox.Controls.Add(this.rectangleTextPositionPanel);
            this.positionGroupBox.Location = new System.Drawing.Point(6, 6);
            this.positionGroupBox.Name = "positionGroupBox";
            this.positionGroupBox.Size = new System.Drawing.Size(626, 467);
            this.positionGroupBox.TabIndex = 0;
            this.positionGroupBox.TabStop = false;
            this.positionGroupBox.Text = "Position";
            // 
            // circlePositionPanel
            // 
            this.circlePositionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.circlePositionPanel.Controls.Add(this.radiusYUpDown);
            this.circlePositionPanel.Controls.Add(this.centrePointXUpDown);
            this.circlePositionPanel.Controls.Add(this.label44);
            this.circlePositionPanel.Controls.Add(this.label53);
            this.circlePositionPanel.Controls.Add(this.label43);
            this.circlePositionPanel.Controls.Add(this.centrePointYUpDown);
            this.circlePositionPanel.Controls.Add(this.label54);
            this.circlePositionPanel.Controls.Add(this.label42);
            this.circlePositionPanel.Controls.Add(this.label55);
            this.circlePositionPanel.Controls.Add(this.radiusXUpDown);
            this.circlePositionPanel.Location = new System.Drawing.Point(6, 239);
            this.circlePositionPanel.Name = "circlePositionPanel";
            this.circlePositionPanel.Size = new System.Drawing.Size(612, 55);
            this.circlePositionPanel.TabIndex = 3;
            // 
            // radiusYUpDown
            // 
            this.radiusYUpDown.DecimalPlaces = 1;
            this.radiusYUpDown.Location = new System.Drawing.Point(239, 29);
            this.radiusYUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.radiusYUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.radiusYUpDown.Name = "radiusYUpDown";
            this.radiusYUpDown.Size = new System.Drawing.Size(50, 20);
            this.radiusYUpDown.TabIndex = 18;
            this.radiusYUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.radiusYUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.radiusYUpDown.ValueChanged += new System.EventHandler(this.radiusYUpDown_ValueChanged);
            this.radiusYUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radiusYUpDown_KeyDown);
            // 
            // centrePointXUpDown
            // 
            this.centrePointXUpDown.DecimalPlaces = 1;
            this.centrePointXUpDown.Location = new System.Drawing.Point(108, 3);
            this.centrePointXUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.centrePointXUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.centrePointXUpDown.Name = "centrePointXUpDown";
            this.centrePointXUpDown.Size = new System.Drawing.Size(50, 20);
            this.centrePointXUpDown.TabIndex = 11;
            this.centrePointXUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.centrePointXUpDown.ValueChanged += new System.EventHandler(this.centrePointXUpDown_ValueChanged);
            this.centrePointXUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.centrePointXUpDown_KeyDown);
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(6, 5);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(62, 13);
            this.label44.TabIndex = 9;
            this.label44.Text = "Mittelpunkt:";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(179, 31);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(15, 13);
            this.label53.TabIndex = 17;
            this.label53.Text = "y:";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(87, 5);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(15, 13);
            this.label43.TabIndex = 10;
            this.label43.Text = "x:";
            // 
            // centrePointYUpDown
            // 
            this.centrePointYUpDown.DecimalPlaces = 1;
            this.centrePointYUpDown.Location = new System.Drawing.Point(239, 3);
            this.centrePointYUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.centrePointYUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.centrePointYUpDown.Name = "centrePointYUpDown";
            this.centrePointYUpDown.Size = new System.Drawing.Size(50, 20);
            this.centrePointYUpDown.TabIndex = 13;
            this.centrePointYUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.centrePointYUpDown.ValueChanged += new System.EventHandler(this.centrePointYUpDown_ValueChanged);
            this.centrePointYUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.centrePointYUpDown_KeyDown);
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(87, 31);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(15, 13);
            this.label54.TabIndex = 15;
            this.label54.Text = "x:";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(178, 5);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(15, 13);
            this.label42.TabIndex = 12;
            this.label42.Text = "y:";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(6, 31);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(43, 13);
            this.label55.TabIndex = 14;
            this.label55.Text = "Radius:";
            // 
            // radiusXUpDown
            // 
            this.radiusXUpDown.DecimalPlaces = 1;
            this.radiusXUpDown.Location = new System.Drawing.Point(108, 29);
            this.radiusXUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.radiusXUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.radiusXUpDown.Name = "radiusXUpDown";
            this.radiusXUpDown.Size = new System.Drawing.Size(50, 20);
            this.radiusXUpDown.TabIndex = 16;
            this.radiusXUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.radiusXUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.radiusXUpDown.ValueChanged += new System.EventHandler(this.radiusXUpDown_ValueChanged);
            this.radiusXUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.radiusXUpDown_KeyDown);
            // 
            // moveGroupBox
            // 
            this.moveGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.moveGroupBox.Controls.Add(this.moveValueUpDown);
            this.moveGroupBox.Controls.Add(this.moveDownButton);
            this.moveGroupBox.Controls.Add(this.moveRightButton);
            this.moveGroupBox.Controls.Add(this.moveLeftButton);
            this.moveGroupBox.Controls.Add(this.moveUpButton);
            this.moveGroupBox.Location = new System.Drawing.Point(6, 80);
            this.moveGroupBox.Name = "moveGroupBox";
            this.moveGroupBox.Size = new System.Drawing.Size(612, 109);
            this.moveGroupBox.TabIndex = 1;
            this.moveGroupBox.TabStop = false;
            this.moveGroupBox.Text = "Verschieben";
            // 
            // moveValueUpDown
            // 
            this.moveValueUpDown.DecimalPlaces = 1;
            this.moveValueUpDown.Location = new System.Drawing.Point(104, 49);
            this.moveValueUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.moveValueUpDown.Name = "moveValueUpDown";
            this.moveValueUpDown.Size = new System.Drawing.Size(46, 20);
            this.moveValueUpDown.TabIndex = 12;
            this.moveValueUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.moveValueUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.moveValueUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.moveValueUpDown_KeyDown);
            // 
            // moveDownButton
            // 
            this.moveDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.moveDownButton.ImageIndex = 1;
            this.moveDownButton.ImageList = this.buttonsImageList;
            this.moveDownButton.Location = new System.Drawing.Point(40, 77);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new System.Drawing.Size(24, 24);
            this.moveDownButton.TabIndex = 3;
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
            // 
            // moveRightButton
            // 
            this.moveRightButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.moveRightButton.ImageIndex = 3;
            this.moveRightButton.ImageList = this.buttonsImageList;
            this.moveRightButton.Location = new System.Drawing.Point(70, 47);
            this.moveRightButton.Name = "moveRightButton";
            this.moveRightButton.Size = new System.Drawing.Size(24, 24);
            this.moveRightButton.TabIndex = 2;
            this.moveRightButton.UseVisualStyleBackColor = true;
            this.moveRightButton.Click += new System.EventHandler(this.moveRightButton_Click);
            // 
            // moveLeftButton
            // 
            this.moveLeftButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.moveLeftButton.ImageIndex = 2;
            this.moveLeftButton.ImageList = this.buttonsImageList;
            this.moveLeftButton.Location = new System.Drawing.Point(10, 47);
            this.moveLeftButton.Name = "moveLeftButton";
            this.moveLeftButton.Size = new System.Drawing.Size(24, 24);
            this.moveLeftButton.TabIndex = 1;
            this.moveLeftButton.UseVisualStyleBackColor = true;
            this.moveLeftButton.Click += new System.EventHandler(this.moveLeftButton_Click);
            // 
            // moveUpButton
            // 
            this.moveUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.moveUpButton.ImageIndex = 0;
            this.moveUpButton.ImageList = this.buttonsImageList;
            this.moveUpButton.Location = new System.Drawing.Point(40, 17);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new System.Drawing.Size(24, 24);
            this.moveUpButton.TabIndex = 0;
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
            // 
            // linePositionPanel
            // 
            this.linePositionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.linePositionPanel.Controls.Add(this.destinationPointYUpDown);
            this.linePositionPanel.Controls.Add(this.sourcePointXUpDown);
            this.linePositionPanel.Controls.Add(this.sourcePointYUpDown);
            this.linePositionPanel.Controls.Add(this.destinationPointXUpDown);
            this.linePositionPanel.Controls.Add(this.label50);
            this.linePositionPanel.Controls.Add(this.label49);
            this.linePositionPanel.Controls.Add(this.label48);
            this.linePositionPanel.Controls.Add(this.label45);
            this.linePositionPanel.Controls.Add(this.label47);
            this.linePositionPanel.Controls.Add(this.label46);
            this.linePositionPanel.Location = new System.Drawing.Point(6, 176);
            this.linePositionPanel.Name = "linePositionPanel";
            this.linePositionPanel.Size = new System.Drawing.Size(612, 57);
            this.linePositionPanel.TabIndex = 2;
            // 
            // destinationPointYUpDown
            // 
            this.destinationPointYUpDown.DecimalPlaces = 1;
            this.destinationPointYUpDown.Location = new System.Drawing.Point(239, 27);
            this.destinationPointYUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.destinationPointYUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.destinationPointYUpDown.Name = "destinationPointYUpDown";
            this.destinationPointYUpDown.Size = new System.Drawing.Size(50, 20);
            this.destinationPointYUpDown.TabIndex = 28;
            this.destinationPointYUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.destinationPointYUpDown.ValueChanged += new System.EventHandler(this.destinationPointYUpDown_ValueChanged);
            this.destinationPointYUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.destinationPointYUpDown_KeyDown);
            // 
            // sourcePointXUpDown
            // 
            this.sourcePointXUpDown.DecimalPlaces = 1;
            this.sourcePointXUpDown.Location = new System.Drawing.Point(108, 1);
            this.sourcePointXUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.sourcePointXUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.sourcePointXUpDown.Name = "sourcePointXUpDown";
            this.sourcePointXUpDown.Size = new System.Drawing.Size(50, 20);
            this.sourcePointXUpDown.TabIndex = 21;
            this.sourcePointXUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.sourcePointXUpDown.ValueChanged += new System.EventHandler(this.sourcePointXUpDown_ValueChanged);
            this.sourcePointXUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sourcePointXUpDown_KeyDown);
            // 
            // sourcePointYUpDown
            // 
            this.sourcePointYUpDown.DecimalPlaces = 1;
            this.sourcePointYUpDown.Location = new System.Drawing.Point(239, 1);
            this.sourcePointYUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.sourcePointYUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.sourcePointYUpDown.Name = "sourcePointYUpDown";
            this.sourcePointYUpDown.Size = new System.Drawing.Size(50, 20);
            this.sourcePointYUpDown.TabIndex = 23;
            this.sourcePointYUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.sourcePointYUpDown.ValueChanged += new System.EventHandler(this.sourcePointYUpDown_ValueChanged);
            this.sourcePointYUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sourcePointYUpDown_KeyDown);
            // 
            // destinationPointXUpDown
            // 
            this.destinationPointXUpDown.DecimalPlaces = 1;
            this.destinationPointXUpDown.Location = new System.Drawing.Point(108, 27);
            this.destinationPointXUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.destinationPointXUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.destinationPointXUpDown.Name = "destinationPointXUpDown";
            this.destinationPointXUpDown.Size = new System.Drawing.Size(50, 20);
            this.destinationPointXUpDown.TabIndex = 26;
            this.destinationPointXUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.destinationPointXUpDown.ValueChanged += new System.EventHandler(this.destinationPointXUpDown_ValueChanged);
            this.destinationPointXUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.destinationPointXUpDown_KeyDown);
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(6, 29);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(54, 13);
            this.label50.TabIndex = 24;
            this.label50.Text = "Zielpunkt:";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(88, 29);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(15, 13);
            this.label49.TabIndex = 25;
            this.label49.Text = "x:";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(179, 29);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(15, 13);
            this.label48.TabIndex = 27;
            this.label48.Text = "y:";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(178, 5);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(15, 13);
            this.label45.TabIndex = 22;
            this.label45.Text = "y:";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(6, 5);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(59, 13);
            this.label47.TabIndex = 0;
            this.label47.Text = "Startpunkt:";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(87, 5);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(15, 13);
            this.label46.TabIndex = 20;
            this.label46.Text = "x:";
            // 
            // rectangleTextPositionPanel
            // 
            this.rectangleTextPositionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.rectangleTextPositionPanel.Controls.Add(this.positionYUpDown);
            this.rectangleTextPositionPanel.Controls.Add(this.positionXUpDown);
            this.rectangleTextPositionPanel.Controls.Add(this.label39);
            this.rectangleTextPositionPanel.Controls.Add(this.label41);
            this.rectangleTextPositionPanel.Controls.Add(this.label38);
            this.rectangleTextPositionPanel.Controls.Add(this.heightUpDown);
            this.rectangleTextPositionPanel.Controls.Add(this.label34);
            this.rectangleTextPositionPanel.Controls.Add(this.label40);
            this.rectangleTextPositionPanel.Controls.Add(this.widthUpDown);
            this.rectangleTextPositionPanel.Location = new System.Drawing.Point(6, 17);
            this.rectangleTextPositionPanel.Name = "rectangleTextPositionPanel";
            this.rectangleTextPositionPanel.Size = new System.Drawing.Size(612, 57);
            this.rectangleTextPositionPanel.TabIndex = 0;
            // 
            // positionYUpDown
            // 
            this.positionYUpDown.DecimalPlaces = 1;
            this.positionYUpDown.Location = new System.Drawing.Point(108, 29);
            this.positionYUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.positionYUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.positionYUpDown.Name = "positionYUpDown";
            this.positionYUpDown.Size = new System.Drawing.Size(50, 20);
            this.positionYUpDown.TabIndex = 4;
            this.positionYUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.positionYUpDown.ValueChanged += new System.EventHandler(this.positionYUpDown_ValueChanged);
            this.positionYUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.positionYUpDown_KeyDown);
            // 
            // positionXUpDown
            // 
            this.positionXUpDown.DecimalPlaces = 1;
            this.positionXUpDown.Location = new System.Drawing.Point(108, 3);
            this.positionXUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.positionXUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            -2147483648});
            this.positionXUpDown.Name = "positionXUpDown";
            this.positionXUpDown.Size = new System.Drawing.Size(50, 20);
            this.positionXUpDown.TabIndex = 2;
            this.positionXUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.positionXUpDown.ValueChanged += new System.EventHandler(this.positionXUpDown_ValueChanged);
            this.positionXUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.positionXUpDown_KeyDown);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(6, 5);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(47, 13);
            this.label39.TabIndex = 0;
            this.label39.Text = "Position:";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(179, 31);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(36, 13);
            this.label41.TabIndex = 7;
            this.label41.Text = "Höhe:";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(87, 5);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(15, 13);
            this.label38.TabIndex = 1;
            this.label38.Text = "x:";
            // 
            // heightUpDown
            // 
            this.heightUpDown.DecimalPlaces = 1;
            this.heightUpDown.Location = new System.Drawing.Point(239, 29);
            this.heightUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.heightUpDown.Name = "heightUpDown";
            this.heightUpDown.Size = new System.Drawing.Size(50, 20);
            this.heightUpDown.TabIndex = 8;
            this.heightUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.heightUpDown.ValueChanged += new System.EventHandler(this.heightUpDown_ValueChanged);
            this.heightUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.heightUpDown_KeyDown);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(87, 31);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(15, 13);
            this.label34.TabIndex = 3;
            this.label34.Text = "y:";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(178, 5);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(37, 13);
            this.label40.TabIndex = 5;
            this.label40.Text = "Breite:";
            // 
            // widthUpDown
            // 
            this.widthUpDown.DecimalPlaces = 1;
            this.widthUpDown.Location = new System.Drawing.Point(239, 3);
            this.widthUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.widthUpDown.Name = "widthUpDown";
            this.widthUpDown.Size = new System.Drawing.Size(50, 20);
            this.widthUpDown.TabIndex = 6;
            this.widthUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.widthUpDown.ValueChanged += new System.EventHandler(this.widthUpDown_ValueChanged);
            this.widthUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.widthUpDown_KeyDown);
            // 
            // pathGroupBox
            // 
            this.pathGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pathGroupBox.Controls.Add(this.pathSetButton);
            this.pathGroupBox.Controls.Add(this.pathTextBox);
            this.pathGroupBox.Controls.Add(this.removePathItemButton);
            this.pathGroupBox.Controls.Add(this.pathListView);
            this.pathGroupBox.Controls.Add(this.addPathItemButton);
            this.pathGroupBox.Controls.Add(this.label51);
            this.pathGroupBox.Location = new System.Drawing.Point(6, 6);
            this.pathGroupBox.Name = "pathGroupBox";
            this.pathGroupBox.Size = new System.Drawing.Size(556, 485);
            this.pathGroupBox.TabIndex = 1;
            this.pathGroupBox.TabStop = false;
            this.pathGroupBox.Text = "Pfad:";
            // 
            // pathSetButton
            // 
            this.pathSetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pathSetButton.Location = new System.Drawing.Point(475, 17);
            this.pathSetButton.Name = "pathSetButton";
            this.pathSetButton.Size = new System.Drawing.Size(75, 23);
            this.pathSetButton.TabIndex = 1;
            this.pathSetButton.Text = "Setzen";
            this.pathSetButton.UseVisualStyleBackColor = true;
            this.pathSetButton.Click += new System.EventHandler(this.pathSetButton_Click);
            // 
            // pathTextBox
            // 
            this.pathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pathTextBox.Location = new System.Drawing.Point(96, 19);
            this.pathTextBox.Name = "pathTextBox";
            this.pathTextBox.Size = new System.Drawing.Size(373, 20);
            this.pathTextBox.TabIndex = 0;
            // 
            // removePathItemButton
            // 
            this.removePathItemButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.removePathItemButton.Location = new System.Drawing.Point(475, 77);
            this.removePathItemButton.Name = "removePathItemButton";
            this.removePathItemButton.Size = new System.Drawing.Size(75, 23);
            this.removePathItemButton.TabIndex = 5;
            this.removePathItemButton.Text = "Löschen...";
            this.removePathItemButton.UseVisualStyleBackColor = true;
            this.removePathItemButton.Click += new System.EventHandler(this.removePathItemButton_Click);
            // 
            // pathListView
            // 
            this.pathListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pathListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.typeColumn,
            this.valueColumn});
            this.pathListView.Location = new System.Drawing.Point(96, 48);
            this.pathListView.Name = "pathListView";
            this.pathListView.Size = new System.Drawing.Size(522, 413);
            this.pathListView.TabIndex = 3;
            this.pathListView.UseCompatibleStateImageBehavior = false;
            this.pathListView.View = System.Windows.Forms.View.Details;
            // 
            // typeColumn
            // 
            this.typeColumn.Text = "Typ";
            this.typeColumn.Width = 227;
            // 
            // valueColumn
            // 
            this.valueColumn.Text = "Wert";
            this.valueColumn.Width = 98;
            // 
            // addPathItemButton
            // 
            this.addPathItemButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addPathItemButton.Location = new System.Drawing.Point(475, 48);
            this.addPathItemButton.Name = "addPathItemButton";
            this.addPathItemButton.Size = new System.Drawing.Size(75, 23);
            this.addPathItemButton.TabIndex = 4;
            this.addPathItemButton.Text = "Hinzufügen...";
            this.addPathItemButton.UseVisualStyleBackColor = true;
            this.addPathItemButton.Click += new System.EventHandler(this.addPathItemButton_Click);
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(12, 48);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(46, 13);
            this.label51.TabIndex = 2;
            this.label51.Text = "Schritte:";
            // 
            // lineTabPage
            // 
            this.lineTabPage.AutoScroll = true;
            this.lineTabPage.Controls.Add(this.lineGroupBox);
            this.lineTabPage.Location = new System.Drawing.Point(4, 22);
            this.lineTabPage.Name = "lineTabPage";
            this.lineTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.lineTabPage.Size = new System.Drawing.Size(635, 476);
            this.lineTabPage.TabIndex = 0;
            this.lineTabPage.Text = "Linie";
            this.lineTabPage.UseVisualStyleBackColor = true;
            // 
            // fillTabPage
            // 
            this.fillTabPage.Controls.Add(this.fillGroupBox);
            this.fillTabPage.Location = new System.Drawing.Point(4, 22);
            this.fillTabPage.Name = "fillTabPage";
            this.fillTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.fillTabPage.Size = new System.Drawing.Size(635, 476);
            this.fillTabPage.TabIndex = 6;
            this.fillTabPage.Text = "Füllung";
            this.fillTabPage.UseVisualStyleBackColor = true;
            // 
            // fillGroupBox
            // 
            this.fillGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fillGroupBox.Controls.Add(this.fillPatternGroupBox);
            this.fillGroupBox.Controls.Add(this.fillPatternRadioButton);
            this.fillGroupBox.Controls.Add(this.fillNoneRadioButton);
            this.fillGroupBox.Controls.Add(this.fillGradientGoupBox);
            this.fillGroupBox.Controls.Add(this.fillColorGroupBox);
            this.fillGroupBox.Controls.Add(this.fillGradientRadioButton);
            this.fillGroupBox.Controls.Add(this.fillColorRadioButton);
            this.fillGroupBox.Controls.Add(this.fillOpacityUpDown);
            this.fillGroupBox.Controls.Add(this.label18);
            this.fillGroupBox.Location = new System.Drawing.Point(6, 6);
            this.fillGroupBox.MinimumSize = new System.Drawing.Size(624, 231);
            this.fillGroupBox.Name = "fillGroupBox";
            this.fillGroupBox.Size = new System.Drawing.Size(624, 464);
            this.fillGroupBox.TabIndex = 0;
            this.fillGroupBox.TabStop = false;
            this.fillGroupBox.Text = "Füllung und Hintergrund";
            // 
            // fillPatternGroupBox
            // 
            this.fillPatternGroupBox.Controls.Add(this.label15);
            this.fillPatternGroupBox.Controls.Add(this.fillPatternComboBox);
            this.fillPatternGroupBox.Location = new System.Drawing.Point(418, 65);
            this.fillPatternGroupBox.Name = "fillPatternGroupBox";
            this.fillPatternGroupBox.Size = new System.Drawing.Size(200, 47);
            this.fillPatternGroupBox.TabIndex = 6;
            this.fillPatternGroupBox.TabStop = false;
            this.fillPatternGroupBox.Text = "Optionen:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(42, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Muster:";
            // 
            // fillPatternComboBox
            // 
            this.fillPatternComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fillPatternComboBox.FormattingEnabled = true;
            this.fillPatternComboBox.Location = new System.Drawing.Point(73, 19);
            this.fillPatternComboBox.Name = "fillPatternComboBox";
            this.fillPatternComboBox.Size = new System.Drawing.Size(121, 21);
            this.fillPatternComboBox.TabIndex = 1;
            this.fillPatternComboBox.SelectedIndexChanged += new System.EventHandler(this.fillPatternComboBox_SelectedIndexChanged);
            // 
            // fillPatternRadioButton
            // 
            this.fillPatternRadioButton.AutoSize = true;
            this.fillPatternRadioButton.Location = new System.Drawing.Point(418, 42);
            this.fillPatternRadioButton.Name = "fillPatternRadioButton";
            this.fillPatternRadioButton.Size = new System.Drawing.Size(57, 17);
            this.fillPatternRadioButton.TabIndex = 3;
            this.fillPatternRadioButton.Text = "Muster";
            this.fillPatternRadioButton.UseVisualStyleBackColor = true;
            this.fillPatternRadioButton.CheckedChanged += new System.EventHandler(this.fillPatternRadioButton_CheckedChanged);
            // 
            // fillNoneRadioButton
            // 
            this.fillNoneRadioButton.AutoSize = true;
            this.fillNoneRadioButton.Checked = true;
            this.fillNoneRadioButton.Location = new System.Drawing.Point(6, 19);
            this.fillNoneRadioButton.Name = "fillNoneRadioButton";
            this.fillNoneRadioButton.Size = new System.Drawing.Size(88, 17);
            this.fillNoneRadioButton.TabIndex = 0;
            this.fillNoneRadioButton.TabStop = true;
            this.fillNoneRadioButton.Text = "keine Füllung";
            this.fillNoneRadioButton.UseVisualStyleBackColor = true;
            this.fillNoneRadioButton.CheckedChanged += new System.EventHandler(this.fillNoneRadioButton_CheckedChanged);
            // 
            // fillGradientGoupBox
            // 
            this.fillGradientGoupBox.Controls.Add(this.label14);
            this.fillGradientGoupBox.Controls.Add(this.fillGradientComboBox);
            this.fillGradientGoupBox.Location = new System.Drawing.Point(212, 65);
            this.fillGradientGoupBox.Name = "fillGradientGoupBox";
            this.fillGradientGoupBox.Size = new System.Drawing.Size(200, 47);
            this.fillGradientGoupBox.TabIndex = 5;
            this.fillGradientGoupBox.TabStop = false;
            this.fillGradientGoupBox.Text = "Optionen:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 22);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(43, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "Verlauf:";
            // 
            // fillGradientComboBox
            // 
            this.fillGradientComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fillGradientComboBox.FormattingEnabled = true;
            this.fillGradientComboBox.Location = new System.Drawing.Point(73, 19);
            this.fillGradientComboBox.Name = "fillGradientComboBox";
            this.fillGradientComboBox.Size = new System.Drawing.Size(121, 21);
            this.fillGradientComboBox.TabIndex = 1;
            this.fillGradientComboBox.SelectedIndexChanged += new System.EventHandler(this.fillGradientComboBox_SelectedIndexChanged);
            // 
            // fillColorGroupBox
            // 
            this.fillColorGroupBox.Controls.Add(this.selectFillColorButton);
            this.fillColorGroupBox.Controls.Add(this.fillColorPanel);
            this.fillColorGroupBox.Controls.Add(this.label13);
            this.fillColorGroupBox.Location = new System.Drawing.Point(6, 65);
            this.fillColorGroupBox.Name = "fillColorGroupBox";
            this.fillColorGroupBox.Size = new System.Drawing.Size(200, 47);
            this.fillColorGroupBox.TabIndex = 4;
            this.fillColorGroupBox.TabStop = false;
            this.fillColorGroupBox.Text = "Optionen:";
            // 
            // selectFillColorButton
            // 
            this.selectFillColorButton.Location = new System.Drawing.Point(166, 19);
            this.selectFillColorButton.Name = "selectFillColorButton";
            this.selectFillColorButton.Size = new System.Drawing.Size(28, 23);
            this.selectFillColorButton.TabIndex = 2;
            this.selectFillColorButton.Text = "...";
            this.selectFillColorButton.UseVisualStyleBackColor = true;
            this.selectFillColorButton.Click += new System.EventHandler(this.selectFillColorButton_Click);
            // 
            // fillColorPanel
            // 
            this.fillColorPanel.BackColor = System.Drawing.Color.Black;
            this.fillColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fillColorPanel.Location = new System.Drawing.Point(73, 19);
            this.fillColorPanel.Name = "fillColorPanel";
            this.fillColorPanel.Size = new System.Drawing.Size(87, 23);
            this.fillColorPanel.TabIndex = 1;
            this.fillColorPanel.DoubleClick += new System.EventHandler(this.fillColorPanel_DoubleClick);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(5, 23);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(37, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Farbe:";
            // 
            // fillGradientRadioButton
            // 
            this.fillGradientRadioButton.AutoSize = true;
            this.fillGradientRadioButton.Location = new System.Drawing.Point(212, 42);
            this.fillGradientRadioButton.Name = "fillGradientRadioButton";
            this.fillGradientRadioButton.Size = new System.Drawing.Size(78, 17);
            this.fillGradientRadioButton.TabIndex = 2;
            this.fillGradientRadioButton.Text = "Farbverlauf";
            this.fillGradientRadioButton.UseVisualStyleBackColor = true;
            this.fillGradientRadioButton.CheckedChanged += new System.EventHandler(this.fillGradientRadioButton_CheckedChanged);
            // 
            // fillColorRadioButton
            // 
            this.fillColorRadioButton.AutoSize = true;
            this.fillColorRadioButton.Location = new System.Drawing.Point(6, 42);
            this.fillColorRadioButton.Name = "fillColorRadioButton";
            this.fillColorRadioButton.Size = new System.Drawing.Size(77, 17);
            this.fillColorRadioButton.TabIndex = 1;
            this.fillColorRadioButton.Text = "Farbfüllung";
            this.fillColorRadioButton.UseVisualStyleBackColor = true;
            this.fillColorRadioButton.CheckedChanged += new System.EventHandler(this.fillColorRadioButton_CheckedChanged);
            // 
            // fillOpacityUpDown
            // 
            this.fillOpacityUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.fillOpacityUpDown.Location = new System.Drawing.Point(116, 118);
            this.fillOpacityUpDown.Name = "fillOpacityUpDown";
            this.fillOpacityUpDown.Size = new System.Drawing.Size(50, 20);
            this.fillOpacityUpDown.TabIndex = 8;
            this.fillOpacityUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.fillOpacityUpDown.ValueChanged += new System.EventHandler(this.fillOpacityUpDown_ValueChanged);
            this.fillOpacityUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fillOpacityUpDown_KeyDown);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(3, 120);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(86, 13);
            this.label18.TabIndex = 7;
            this.label18.Text = "Transparenz (%):";
            // 
            // fontTabPage
            // 
            this.fontTabPage.Controls.Add(this.fontGroupBox);
            this.fontTabPage.Location = new System.Drawing.Point(4, 22);
            this.fontTabPage.Name = "fontTabPage";
            this.fontTabPage.Size = new System.Drawing.Size(635, 476);
            this.fontTabPage.TabIndex = 2;
            this.fontTabPage.Text = "Text";
            this.fontTabPage.UseVisualStyleBackColor = true;
            // 
            // fontGroupBox
            // 
            this.fontGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fontGroupBox.Controls.Add(this.isDynamicCheckBox);
            this.fontGroupBox.Controls.Add(this.textComboBox);
            this.fontGroupBox.Controls.Add(this.elementPathLabel);
            this.fontGroupBox.Controls.Add(this.textDecorationComboBox);
            this.fontGroupBox.Controls.Add(this.label32);
            this.fontGroupBox.Controls.Add(this.textAnchorComboBox);
            this.fontGroupBox.Controls.Add(this.fontWeightComboBox);
            this.fontGroupBox.Controls.Add(this.label31);
            this.fontGroupBox.Controls.Add(this.label33);
            this.fontGroupBox.Controls.Add(this.fontStyleComboBox);
            this.fontGroupBox.Controls.Add(this.label35);
            this.fontGroupBox.Controls.Add(this.label36);
            this.fontGroupBox.Controls.Add(this.fontSizeUpDown);
            this.fontGroupBox.Controls.Add(this.selectFontColorButton);
            this.fontGroupBox.Controls.Add(this.fontColorPanel);
            this.fontGroupBox.Controls.Add(this.label37);
            this.fontGroupBox.Location = new System.Drawing.Point(6, 6);
            this.fontGroupBox.Name = "fontGroupBox";
            this.fontGroupBox.Size = new System.Drawing.Size(559, 477);
            this.fontGroupBox.TabIndex = 0;
            this.fontGroupBox.TabStop = false;
            this.fontGroupBox.Text = "Schriftart";
            // 
            // isDynamicCheckBox
            // 
            this.isDynamicCheckBox.AutoSize = true;
            this.isDynamicCheckBox.Location = new System.Drawing.Point(15, 127);
            this.isDynamicCheckBox.Name = "isDynamicCheckBox";
            this.isDynamicCheckBox.Size = new System.Drawing.Size(180, 17);
            this.isDynamicCheckBox.TabIndex = 15;
            this.isDynamicCheckBox.Text = "dynamischer Text (Online-Werte)";
            this.isDynamicCheckBox.UseVisualStyleBackColor = true;
            this.isDynamicCheckBox.CheckedChanged += new System.EventHandler(this.isDynamicCheckBox_CheckedChanged);
            // 
            // textComboBox
            // 
            this.textComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textComboBox.FormattingEnabled = true;
            this.textComboBox.Location = new System.Drawing.Point(100, 19);
            this.textComboBox.Name = "textComboBox";
            this.textComboBox.Size = new System.Drawing.Size(453, 21);
            this.textComboBox.TabIndex = 1;
            this.textComboBox.SelectedIndexChanged += new System.EventHandler(this.textComboBox_SelectedIndexChanged);
            this.textComboBox.TextChanged += new System.EventHandler(this.textComboBox_TextChanged);
            // 
            // elementPathLabel
            // 
            this.elementPathLabel.AutoSize = true;
            this.elementPathLabel.Location = new System.Drawing.Point(12, 22);
            this.elementPathLabel.Name = "elementPathLabel";
            this.elementPathLabel.Size = new System.Drawing.Size(31, 13);
            this.elementPathLabel.TabIndex = 0;
            this.elementPathLabel.Text = "Text:";
            this.elementPathLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textDecorationComboBox
            // 
            this.textDecorationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textDecorationComboBox.FormattingEnabled = true;
            this.textDecorationComboBox.Location = new System.Drawing.Point(99, 100);
            this.textDecorationComboBox.Name = "textDecorationComboBox";
            this.textDecorationComboBox.Size = new System.Drawing.Size(121, 21);
            this.textDecorationComboBox.TabIndex = 12;
            this.textDecorationComboBox.SelectedIndexChanged += new System.EventHandler(this.textDecorationComboBox_SelectedIndexChanged);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(11, 103);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(63, 13);
            this.label32.TabIndex = 11;
            this.label32.Text = "Darstellung:";
            // 
            // textAnchorComboBox
            // 
            this.textAnchorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.textAnchorComboBox.FormattingEnabled = true;
            this.textAnchorComboBox.Location = new System.Drawing.Point(324, 102);
            this.textAnchorComboBox.Name = "textAnchorComboBox";
            this.textAnchorComboBox.Size = new System.Drawing.Size(121, 21);
            this.textAnchorComboBox.TabIndex = 14;
            this.textAnchorComboBox.SelectedIndexChanged += new System.EventHandler(this.textAnchorComboBox_SelectedIndexChanged);
            // 
            // fontWeightComboBox
            // 
            this.fontWeightComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontWeightComboBox.FormattingEnabled = true;
            this.fontWeightComboBox.Location = new System.Drawing.Point(99, 73);
            this.fontWeightComboBox.Name = "fontWeightComboBox";
            this.fontWeightComboBox.Size = new System.Drawing.Size(121, 21);
            this.fontWeightComboBox.TabIndex = 8;
            this.fontWeightComboBox.SelectedIndexChanged += new System.EventHandler(this.fontWeightComboBox_SelectedIndexChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(236, 105);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(66, 13);
            this.label31.TabIndex = 13;
            this.label31.Text = "Ausrichtung:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(11, 76);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(69, 13);
            this.label33.TabIndex = 7;
            this.label33.Text = "Schriftstärke:";
            // 
            // fontStyleComboBox
            // 
            this.fontStyleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontStyleComboBox.FormattingEnabled = true;
            this.fontStyleComboBox.Location = new System.Drawing.Point(324, 46);
            this.fontStyleComboBox.Name = "fontStyleComboBox";
            this.fontStyleComboBox.Size = new System.Drawing.Size(121, 21);
            this.fontStyleComboBox.TabIndex = 6;
            this.fontStyleComboBox.SelectedIndexChanged += new System.EventHandler(this.fontStyleComboBox_SelectedIndexChanged);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(236, 49);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(24, 13);
            this.label35.TabIndex = 5;
            this.label35.Text = "Stil:";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(236, 78);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(58, 13);
            this.label36.TabIndex = 9;
            this.label36.Text = "Textgröße:";
            // 
            // fontSizeUpDown
            // 
            this.fontSizeUpDown.DecimalPlaces = 1;
            this.fontSizeUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.fontSizeUpDown.Location = new System.Drawing.Point(324, 76);
            this.fontSizeUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.fontSizeUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.fontSizeUpDown.Name = "fontSizeUpDown";
            this.fontSizeUpDown.Size = new System.Drawing.Size(121, 20);
            this.fontSizeUpDown.TabIndex = 10;
            this.fontSizeUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.fontSizeUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.fontSizeUpDown.ValueChanged += new System.EventHandler(this.fontSizeUpDown_ValueChanged);
            // 
            // selectFontColorButton
            // 
            this.selectFontColorButton.Location = new System.Drawing.Point(192, 44);
            this.selectFontColorButton.Name = "selectFontColorButton";
            this.selectFontColorButton.Size = new System.Drawing.Size(28, 23);
            this.selectFontColorButton.TabIndex = 4;
            this.selectFontColorButton.Text = "...";
            this.selectFontColorButton.UseVisualStyleBackColor = true;
            this.selectFontColorButton.Click += new System.EventHandler(this.selectFontColorButton_Click);
            // 
            // fontColorPanel
            // 
            this.fontColorPanel.BackColor = System.Drawing.Color.Black;
            this.fontColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.fontColorPanel.Location = new System.Drawing.Point(99, 44);
            this.fontColorPanel.Name = "fontColorPanel";
            this.fontColorPanel.Size = new System.Drawing.Size(87, 23);
            this.fontColorPanel.TabIndex = 3;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(11, 49);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(55, 13);
            this.label37.TabIndex = 2;
            this.label37.Text = "Textfarbe:";
            // 
            // transformTabPage
            // 
            this.transformTabPage.Controls.Add(this.generalGroupBox);
            this.transformTabPage.Controls.Add(this.transformGroupBox);
            this.transformTabPage.Location = new System.Drawing.Point(4, 22);
            this.transformTabPage.Name = "transformTabPage";
            this.transformTabPage.Size = new System.Drawing.Size(635, 476);
            this.transformTabPage.TabIndex = 4;
            this.transformTabPage.Text = "Sonstiges";
            this.transformTabPage.UseVisualStyleBackColor = true;
            // 
            // generalGroupBox
            // 
            this.generalGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.generalGroupBox.Controls.Add(this.animationTextBox);
            this.generalGroupBox.Controls.Add(this.animationLabel);
            this.generalGroupBox.Controls.Add(this.hyperlinkTextBox);
            this.generalGroupBox.Controls.Add(this.label16);
            this.generalGroupBox.Location = new System.Drawing.Point(3, 166);
            this.generalGroupBox.Name = "generalGroupBox";
            this.generalGroupBox.Size = new System.Drawing.Size(629, 299);
            this.generalGroupBox.TabIndex = 1;
            this.generalGroupBox.TabStop = false;
            this.generalGroupBox.Text = "Allgemein";
            // 
            // animationTextBox
            // 
            this.animationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.animationTextBox.Location = new System.Drawing.Point(66, 45);
            this.animationTextBox.Multiline = true;
            this.animationTextBox.Name = "animationTextBox";
            this.animationTextBox.Size = new System.Drawing.Size(557, 248);
            this.animationTextBox.TabIndex = 3;
            this.animationTextBox.TextChanged += new System.EventHandler(this.animationTextBox_TextChanged);
            // 
            // animationLabel
            // 
            this.animationLabel.AutoSize = true;
            this.animationLabel.Location = new System.Drawing.Point(6, 48);
            this.animationLabel.Name = "animationLabel";
            this.animationLabel.Size = new System.Drawing.Size(56, 13);
            this.animationLabel.TabIndex = 2;
            this.animationLabel.Text = "Animation:";
            this.animationLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // hyperlinkTextBox
            // 
            this.hyperlinkTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.hyperlinkTextBox.Location = new System.Drawing.Point(66, 19);
            this.hyperlinkTextBox.Name = "hyperlinkTextBox";
            this.hyperlinkTextBox.Size = new System.Drawing.Size(557, 20);
            this.hyperlinkTextBox.TabIndex = 1;
            this.hyperlinkTextBox.TextChanged += new System.EventHandler(this.hyperlinkTextBox_TextChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 22);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(54, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Hyperlink:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // specialTabPage
            // 
            this.specialTabPage.Controls.Add(this.analogPropertiesGroupBox);
            this.specialTabPage.Controls.Add(this.noSpecialPropertiesLabel);
            this.specialTabPage.Location = new System.Drawing.Point(4, 22);
            this.specialTabPage.Name = "specialTabPage";
            this.specialTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.specialTabPage.Size = new System.Drawing.Size(635, 476);
            this.specialTabPage.TabIndex = 5;
            this.specialTabPage.Text = "Spezielle Eigenschaften";
            this.specialTabPage.UseVisualStyleBackColor = true;
            // 
            // analogPropertiesGroupBox
            // 
            this.analogPropertiesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.analogPropertiesGroupBox.Controls.Add(this.ticksGroupBox);
            this.analogPropertiesGroupBox.Controls.Add(this.scaleMaxUpDown);
            this.analogPropertiesGroupBox.Controls.Add(this.label21);
            this.analogPropertiesGroupBox.Controls.Add(this.valueUpDown);
            this.analogPropertiesGroupBox.Controls.Add(this.label20);
            this.analogPropertiesGroupBox.Controls.Add(this.unitTextBox);
            this.analogPropertiesGroupBox.Controls.Add(this.label19);
            this.analogPropertiesGroupBox.Location = new System.Drawing.Point(6, 6);
            this.analogPropertiesGroupBox.Name = "analogPropertiesGroupBox";
            this.analogPropertiesGroupBox.Size = new System.Drawing.Size(556, 482);
            this.analogPropertiesGroupBox.TabIndex = 24;
            this.analogPropertiesGroupBox.TabStop = false;
            this.analogPropertiesGroupBox.Text = "Eigenschaften von Analoganzeige und Skala";
            // 
            // ticksGroupBox
            // 
            this.ticksGroupBox.Controls.Add(this.label23);
            this.ticksGroupBox.Controls.Add(this.label22);
            this.ticksGroupBox.Controls.Add(this.minorScaleUpDown);
            this.ticksGroupBox.Controls.Add(this.majorScaleUpDown);
            this.ticksGroupBox.Location = new System.Drawing.Point(9, 71);
            this.ticksGroupBox.Name = "ticksGroupBox";
            this.ticksGroupBox.Size = new System.Drawing.Size(343, 77);
            this.ticksGroupBox.TabIndex = 9;
            this.ticksGroupBox.TabStop = false;
            this.ticksGroupBox.Text = "Skalenteilung";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 47);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(33, 13);
            this.label23.TabIndex = 10;
            this.label23.Text = "Grob:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 21);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(30, 13);
            this.label22.TabIndex = 9;
            this.label22.Text = "Fein:";
            // 
            // minorScaleUpDown
            // 
            this.minorScaleUpDown.Location = new System.Drawing.Point(96, 19);
            this.minorScaleUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.minorScaleUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.minorScaleUpDown.Name = "minorScaleUpDown";
            this.minorScaleUpDown.Size = new System.Drawing.Size(81, 20);
            this.minorScaleUpDown.TabIndex = 7;
            this.minorScaleUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.minorScaleUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.minorScaleUpDown.ValueChanged += new System.EventHandler(this.minorScaleUpDown_ValueChanged);
            this.minorScaleUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.minorScaleUpDown_KeyDown);
            // 
            // majorScaleUpDown
            // 
            this.majorScaleUpDown.Location = new System.Drawing.Point(96, 45);
            this.majorScaleUpDown.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.majorScaleUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.majorScaleUpDown.Name = "majorScaleUpDown";
            this.majorScaleUpDown.Size = new System.Drawing.Size(81, 20);
            this.majorScaleUpDown.TabIndex = 8;
            this.majorScaleUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.majorScaleUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.majorScaleUpDown.ValueChanged += new System.EventHandler(this.majorScaleUpDown_ValueChanged);
            this.majorScaleUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.majorScaleUpDown_KeyDown);
            // 
            // scaleMaxUpDown
            // 
            this.scaleMaxUpDown.DecimalPlaces = 1;
            this.scaleMaxUpDown.Location = new System.Drawing.Point(88, 45);
            this.scaleMaxUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.scaleMaxUpDown.Name = "scaleMaxUpDown";
            this.scaleMaxUpDown.Size = new System.Drawing.Size(81, 20);
            this.scaleMaxUpDown.TabIndex = 6;
            this.scaleMaxUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.scaleMaxUpDown.ValueChanged += new System.EventHandler(this.scaleMaxUpDown_ValueChanged);
            this.scaleMaxUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scaleMaxUpDown_KeyDown);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 47);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(54, 13);
            this.label21.TabIndex = 5;
            this.label21.Text = "Maximum:";
            // 
            // valueUpDown
            // 
            this.valueUpDown.DecimalPlaces = 1;
            this.valueUpDown.Location = new System.Drawing.Point(88, 19);
            this.valueUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.valueUpDown.Name = "valueUpDown";
            this.valueUpDown.Size = new System.Drawing.Size(81, 20);
            this.valueUpDown.TabIndex = 4;
            this.valueUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.valueUpDown.ValueChanged += new System.EventHandler(this.valueUpDown_ValueChanged);
            this.valueUpDown.KeyDown += new System.Windows.Forms.KeyEventHandler(this.valueUpDown_KeyDown);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 21);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(33, 13);
            this.label20.TabIndex = 2;
            this.label20.Text = "Wert:";
            // 
            // unitTextBox
            // 
            this.unitTextBox.Location = new System.Drawing.Point(271, 18);
            this.unitTextBox.Name = "unitTextBox";
            this.unitTextBox.Size = new System.Drawing.Size(81, 20);
            this.unitTextBox.TabIndex = 1;
            this.unitTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.unitTextBox.TextChanged += new System.EventHandler(this.unitTextBox_TextChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(189, 21);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(42, 13);
            this.label19.TabIndex = 0;
            this.label19.Text = "Einheit:";
            // 
            // noSpecialPropertiesLabel
            // 
            this.noSpecialPropertiesLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.noSpecialPropertiesLabel.Location = new System.Drawing.Point(3, 3);
            this.noSpecialPropertiesLabel.Name = "noSpecialPropertiesLabel";
            this.noSpecialPropertiesLabel.Size = new System.Drawing.Size(629, 470);
            this.noSpecialPropertiesLabel.TabIndex = 25;
            this.noSpecialPropertiesLabel.Text = "Für das ausgewählte Element sind keine speziellen Eigenschaften verfügbar!";
            this.noSpecialPropertiesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(95, 153);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 21);
            this.comboBox1.TabIndex = 14;
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(95, 126);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(121, 21);
            this.comboBox2.TabIndex = 13;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(7, 156);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(62, 13);
            this.label24.TabIndex = 12;
            this.label24.Text = "Linienende:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(7, 129);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(71, 13);
            this.label25.TabIndex = 11;
            this.label25.Text = "Linienanfang:";
            // 
            // numericUpDown10
            // 
            this.numericUpDown10.Location = new System.Drawing.Point(95, 100);
            this.numericUpDown10.Name = "numericUpDown10";
            this.numericUpDown10.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown10.TabIndex = 10;
            this.numericUpDown10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(7, 102);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(86, 13);
            this.label26.TabIndex = 9;
            this.label26.Text = "Transparenz (%):";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(235, 75);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(38, 13);
            this.label27.TabIndex = 8;
            this.label27.Text = "Offset:";
            // 
            // numericUpDown11
            // 
            this.numericUpDown11.Location = new System.Drawing.Point(316, 73);
            this.numericUpDown11.Name = "numericUpDown11";
            this.numericUpDown11.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown11.TabIndex = 7;
            this.numericUpDown11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // comboBox3
            // 
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(95, 72);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(121, 21);
            this.comboBox3.TabIndex = 6;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(7, 75);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(50, 13);
            this.label28.TabIndex = 5;
            this.label28.Text = "Linienart:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(7, 47);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(67, 13);
            this.label29.TabIndex = 4;
            this.label29.Text = "Linienstärke:";
            // 
            // numericUpDown12
            // 
            this.numericUpDown12.DecimalPlaces = 1;
            this.numericUpDown12.Location = new System.Drawing.Point(95, 45);
            this.numericUpDown12.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown12.Name = "numericUpDown12";
            this.numericUpDown12.Size = new System.Drawing.Size(50, 20);
            this.numericUpDown12.TabIndex = 3;
            this.numericUpDown12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown12.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(117, 15);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(28, 23);
            this.button6.TabIndex = 2;
            this.button6.Text = "...";
            this.button6.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(95, 20);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(16, 16);
            this.panel2.TabIndex = 1;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(7, 20);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(62, 13);
            this.label30.TabIndex = 0;
            this.label30.Text = "Linienfarbe:";
            // 
            // SvgElementControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Name = "SvgElementControl";
            this.Size = new System.Drawing.Size(643, 502);
            this.lineGroupBox.ResumeLayout(false);
            this.lineGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.miterLimitUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.strokeOpacityUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.strokeDashOffsetUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.strokeWidthUpDown)).EndInit();
            this.transformGroupBox.ResumeLayout(false);
            this.transformGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scaleUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotateUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.translateYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.translateXUpDown)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.positionTabPage.ResumeLayout(false);
            this.positionGroupBox.ResumeLayout(false);
            this.circlePositionPanel.ResumeLayout(false);
            this.circlePositionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radiusYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.centrePointXUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.centrePointYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radiusXUpDown)).EndInit();
            this.moveGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.moveValueUpDown)).EndInit();
            this.linePositionPanel.ResumeLayout(false);
            this.linePositionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.destinationPointYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourcePointXUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourcePointYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.destinationPointXUpDown)).EndInit();
            this.rectangleTextPositionPanel.ResumeLayout(false);
            this.rectangleTextPositionPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.positionYUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.positionXUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthUpDown)).EndInit();
            this.pathGroupBox.ResumeLayout(false);
            this.pathGroupBox.PerformLayout();
            this.lineTabPage.ResumeLayout(false);
            this.fillTabPage.ResumeLayout(false);
            this.fillGroupBox.ResumeLayout(false);
            this.fillGroupBox.PerformLayout();
            this.fillPatternGroupBox.ResumeLayout(false);
            this.fillPatternGroupBox.PerformLayout();
            this.fillGradientGoupBox.ResumeLayout(false);
            this.fillGradientGoupBox.PerformLayout();
            this.fillColorGroupBox.ResumeLayout(false);
            this.fillColorGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fillOpacityUpDown)).EndInit();
            this.fontTabPage.ResumeLayout(false);
            this.fontGroupBox.ResumeLayout(false);
            this.fontGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fontSizeUpDown)).EndInit();
            this.transformTabPage.ResumeLayout(false);
            this.generalGroupBox.ResumeLayout(false);
            this.generalGroupBox.PerformLayout();
            this.specialTabPage.ResumeLayout(false);
            this.analogPropertiesGroupBox.ResumeLayout(false);
            this.analogPropertiesGroupBox.PerformLayout();
            this.ticksGroupBox.ResumeLayout(false);
            this.ticksGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minorScaleUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.majorScaleUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scaleMaxUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown12)).EndInit();
            this.ResumeLayout(false);
        }
  }
}
