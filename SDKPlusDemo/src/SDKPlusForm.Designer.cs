using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DORSAREN;

namespace SDKPlusDemo
{
    partial class SDKPlusForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SDKPlusForm));
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.listBox_devices = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox_coin_valid = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label_coins_rolled_15 = new System.Windows.Forms.Label();
            this.label_coins_rolled_14 = new System.Windows.Forms.Label();
            this.label_coins_rolled_13 = new System.Windows.Forms.Label();
            this.label_coins_rolled_12 = new System.Windows.Forms.Label();
            this.label_coins_rolled_11 = new System.Windows.Forms.Label();
            this.label_coins_rolled_10 = new System.Windows.Forms.Label();
            this.label_coins_rolled_9 = new System.Windows.Forms.Label();
            this.label_coins_rolled_8 = new System.Windows.Forms.Label();
            this.label_coins_rolled_7 = new System.Windows.Forms.Label();
            this.label_coins_rolled_6 = new System.Windows.Forms.Label();
            this.label_coins_rolled_5 = new System.Windows.Forms.Label();
            this.label_coins_rolled_4 = new System.Windows.Forms.Label();
            this.label_coins_rolled_3 = new System.Windows.Forms.Label();
            this.label_coins_rolled_2 = new System.Windows.Forms.Label();
            this.label_coins_rolled_1 = new System.Windows.Forms.Label();
            this.label_coins_rolled_0 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label_label_15 = new System.Windows.Forms.Label();
            this.label_label_14 = new System.Windows.Forms.Label();
            this.label_label_13 = new System.Windows.Forms.Label();
            this.label_label_12 = new System.Windows.Forms.Label();
            this.label_label_11 = new System.Windows.Forms.Label();
            this.label_label_10 = new System.Windows.Forms.Label();
            this.label_label_9 = new System.Windows.Forms.Label();
            this.label_label_8 = new System.Windows.Forms.Label();
            this.label_label_7 = new System.Windows.Forms.Label();
            this.label_label_6 = new System.Windows.Forms.Label();
            this.label_label_5 = new System.Windows.Forms.Label();
            this.label_label_4 = new System.Windows.Forms.Label();
            this.label_label_3 = new System.Windows.Forms.Label();
            this.label_label_2 = new System.Windows.Forms.Label();
            this.label_label_1 = new System.Windows.Forms.Label();
            this.label_label_0 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label_cnt_15 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label_cnt_14 = new System.Windows.Forms.Label();
            this.label_cnt_13 = new System.Windows.Forms.Label();
            this.label_cnt_12 = new System.Windows.Forms.Label();
            this.label_cnt_11 = new System.Windows.Forms.Label();
            this.label_cnt_10 = new System.Windows.Forms.Label();
            this.label_cnt_9 = new System.Windows.Forms.Label();
            this.label_cnt_8 = new System.Windows.Forms.Label();
            this.label_cnt_7 = new System.Windows.Forms.Label();
            this.label_cnt_6 = new System.Windows.Forms.Label();
            this.label_cnt_5 = new System.Windows.Forms.Label();
            this.label_cnt_4 = new System.Windows.Forms.Label();
            this.label_cnt_3 = new System.Windows.Forms.Label();
            this.label_cnt_2 = new System.Windows.Forms.Label();
            this.label_cnt_1 = new System.Windows.Forms.Label();
            this.label_cnt_0 = new System.Windows.Forms.Label();
            this.checkBox_coin_15 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_14 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_13 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_12 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_11 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_10 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_9 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_8 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_7 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_6 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_5 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_4 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_3 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_2 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_1 = new System.Windows.Forms.CheckBox();
            this.checkBox_coin_0 = new System.Windows.Forms.CheckBox();
            this.checkBox_valid_master_enable = new System.Windows.Forms.CheckBox();
            this.groupBox_coin_valid.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.listBox1.BackColor = System.Drawing.SystemColors.Info;
            this.listBox1.Enabled = false;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(346, 339);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(260, 95);
            this.listBox1.TabIndex = 1;
            // 
            // listBox_devices
            // 
            this.listBox_devices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.listBox_devices.BackColor = System.Drawing.SystemColors.Info;
            this.listBox_devices.FormattingEnabled = true;
            this.listBox_devices.HorizontalScrollbar = true;
            this.listBox_devices.Location = new System.Drawing.Point(346, 47);
            this.listBox_devices.Name = "listBox_devices";
            this.listBox_devices.Size = new System.Drawing.Size(260, 95);
            this.listBox_devices.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(435, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Active Devices";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(458, 316);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Events";
            // 
            // groupBox_coin_valid
            // 
            this.groupBox_coin_valid.Controls.Add(this.label22);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_15);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_14);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_13);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_12);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_11);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_10);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_9);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_8);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_7);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_6);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_5);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_4);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_3);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_2);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_1);
            this.groupBox_coin_valid.Controls.Add(this.label_coins_rolled_0);
            this.groupBox_coin_valid.Controls.Add(this.label5);
            this.groupBox_coin_valid.Controls.Add(this.label_label_15);
            this.groupBox_coin_valid.Controls.Add(this.label_label_14);
            this.groupBox_coin_valid.Controls.Add(this.label_label_13);
            this.groupBox_coin_valid.Controls.Add(this.label_label_12);
            this.groupBox_coin_valid.Controls.Add(this.label_label_11);
            this.groupBox_coin_valid.Controls.Add(this.label_label_10);
            this.groupBox_coin_valid.Controls.Add(this.label_label_9);
            this.groupBox_coin_valid.Controls.Add(this.label_label_8);
            this.groupBox_coin_valid.Controls.Add(this.label_label_7);
            this.groupBox_coin_valid.Controls.Add(this.label_label_6);
            this.groupBox_coin_valid.Controls.Add(this.label_label_5);
            this.groupBox_coin_valid.Controls.Add(this.label_label_4);
            this.groupBox_coin_valid.Controls.Add(this.label_label_3);
            this.groupBox_coin_valid.Controls.Add(this.label_label_2);
            this.groupBox_coin_valid.Controls.Add(this.label_label_1);
            this.groupBox_coin_valid.Controls.Add(this.label_label_0);
            this.groupBox_coin_valid.Controls.Add(this.label4);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_15);
            this.groupBox_coin_valid.Controls.Add(this.label3);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_14);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_13);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_12);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_11);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_10);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_9);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_8);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_7);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_6);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_5);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_4);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_3);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_2);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_1);
            this.groupBox_coin_valid.Controls.Add(this.label_cnt_0);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_15);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_14);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_13);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_12);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_11);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_10);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_9);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_8);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_7);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_6);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_5);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_4);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_3);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_2);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_1);
            this.groupBox_coin_valid.Controls.Add(this.checkBox_coin_0);
            this.groupBox_coin_valid.Location = new System.Drawing.Point(12, 12);
            this.groupBox_coin_valid.Name = "groupBox_coin_valid";
            this.groupBox_coin_valid.Size = new System.Drawing.Size(328, 424);
            this.groupBox_coin_valid.TabIndex = 16;
            this.groupBox_coin_valid.TabStop = false;
            this.groupBox_coin_valid.Text = "Coin Validator";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(259, 23);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(33, 13);
            this.label22.TabIndex = 80;
            this.label22.Text = "Coins";
            // 
            // label_coins_rolled_15
            // 
            this.label_coins_rolled_15.AutoSize = true;
            this.label_coins_rolled_15.Location = new System.Drawing.Point(268, 393);
            this.label_coins_rolled_15.Name = "label_coins_rolled_15";
            this.label_coins_rolled_15.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_15.TabIndex = 79;
            this.label_coins_rolled_15.Text = "0";
            // 
            // label_coins_rolled_14
            // 
            this.label_coins_rolled_14.AutoSize = true;
            this.label_coins_rolled_14.Location = new System.Drawing.Point(268, 370);
            this.label_coins_rolled_14.Name = "label_coins_rolled_14";
            this.label_coins_rolled_14.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_14.TabIndex = 78;
            this.label_coins_rolled_14.Text = "0";
            // 
            // label_coins_rolled_13
            // 
            this.label_coins_rolled_13.AutoSize = true;
            this.label_coins_rolled_13.Location = new System.Drawing.Point(268, 347);
            this.label_coins_rolled_13.Name = "label_coins_rolled_13";
            this.label_coins_rolled_13.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_13.TabIndex = 77;
            this.label_coins_rolled_13.Text = "0";
            // 
            // label_coins_rolled_12
            // 
            this.label_coins_rolled_12.AutoSize = true;
            this.label_coins_rolled_12.Location = new System.Drawing.Point(268, 324);
            this.label_coins_rolled_12.Name = "label_coins_rolled_12";
            this.label_coins_rolled_12.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_12.TabIndex = 76;
            this.label_coins_rolled_12.Text = "0";
            // 
            // label_coins_rolled_11
            // 
            this.label_coins_rolled_11.AutoSize = true;
            this.label_coins_rolled_11.Location = new System.Drawing.Point(268, 301);
            this.label_coins_rolled_11.Name = "label_coins_rolled_11";
            this.label_coins_rolled_11.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_11.TabIndex = 75;
            this.label_coins_rolled_11.Text = "0";
            // 
            // label_coins_rolled_10
            // 
            this.label_coins_rolled_10.AutoSize = true;
            this.label_coins_rolled_10.Location = new System.Drawing.Point(268, 278);
            this.label_coins_rolled_10.Name = "label_coins_rolled_10";
            this.label_coins_rolled_10.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_10.TabIndex = 74;
            this.label_coins_rolled_10.Text = "0";
            // 
            // label_coins_rolled_9
            // 
            this.label_coins_rolled_9.AutoSize = true;
            this.label_coins_rolled_9.Location = new System.Drawing.Point(268, 255);
            this.label_coins_rolled_9.Name = "label_coins_rolled_9";
            this.label_coins_rolled_9.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_9.TabIndex = 73;
            this.label_coins_rolled_9.Text = "0";
            // 
            // label_coins_rolled_8
            // 
            this.label_coins_rolled_8.AutoSize = true;
            this.label_coins_rolled_8.Location = new System.Drawing.Point(268, 232);
            this.label_coins_rolled_8.Name = "label_coins_rolled_8";
            this.label_coins_rolled_8.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_8.TabIndex = 72;
            this.label_coins_rolled_8.Text = "0";
            // 
            // label_coins_rolled_7
            // 
            this.label_coins_rolled_7.AutoSize = true;
            this.label_coins_rolled_7.Location = new System.Drawing.Point(268, 209);
            this.label_coins_rolled_7.Name = "label_coins_rolled_7";
            this.label_coins_rolled_7.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_7.TabIndex = 71;
            this.label_coins_rolled_7.Text = "0";
            // 
            // label_coins_rolled_6
            // 
            this.label_coins_rolled_6.AutoSize = true;
            this.label_coins_rolled_6.Location = new System.Drawing.Point(268, 186);
            this.label_coins_rolled_6.Name = "label_coins_rolled_6";
            this.label_coins_rolled_6.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_6.TabIndex = 70;
            this.label_coins_rolled_6.Text = "0";
            // 
            // label_coins_rolled_5
            // 
            this.label_coins_rolled_5.AutoSize = true;
            this.label_coins_rolled_5.Location = new System.Drawing.Point(268, 163);
            this.label_coins_rolled_5.Name = "label_coins_rolled_5";
            this.label_coins_rolled_5.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_5.TabIndex = 69;
            this.label_coins_rolled_5.Text = "0";
            // 
            // label_coins_rolled_4
            // 
            this.label_coins_rolled_4.AutoSize = true;
            this.label_coins_rolled_4.Location = new System.Drawing.Point(268, 140);
            this.label_coins_rolled_4.Name = "label_coins_rolled_4";
            this.label_coins_rolled_4.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_4.TabIndex = 68;
            this.label_coins_rolled_4.Text = "0";
            // 
            // label_coins_rolled_3
            // 
            this.label_coins_rolled_3.AutoSize = true;
            this.label_coins_rolled_3.Location = new System.Drawing.Point(268, 120);
            this.label_coins_rolled_3.Name = "label_coins_rolled_3";
            this.label_coins_rolled_3.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_3.TabIndex = 67;
            this.label_coins_rolled_3.Text = "0";
            // 
            // label_coins_rolled_2
            // 
            this.label_coins_rolled_2.AutoSize = true;
            this.label_coins_rolled_2.Location = new System.Drawing.Point(268, 94);
            this.label_coins_rolled_2.Name = "label_coins_rolled_2";
            this.label_coins_rolled_2.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_2.TabIndex = 66;
            this.label_coins_rolled_2.Text = "0";
            // 
            // label_coins_rolled_1
            // 
            this.label_coins_rolled_1.AutoSize = true;
            this.label_coins_rolled_1.Location = new System.Drawing.Point(268, 71);
            this.label_coins_rolled_1.Name = "label_coins_rolled_1";
            this.label_coins_rolled_1.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_1.TabIndex = 65;
            this.label_coins_rolled_1.Text = "0";
            // 
            // label_coins_rolled_0
            // 
            this.label_coins_rolled_0.AutoSize = true;
            this.label_coins_rolled_0.Location = new System.Drawing.Point(268, 51);
            this.label_coins_rolled_0.Name = "label_coins_rolled_0";
            this.label_coins_rolled_0.Size = new System.Drawing.Size(13, 13);
            this.label_coins_rolled_0.TabIndex = 64;
            this.label_coins_rolled_0.Text = "0";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(164, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 63;
            this.label5.Text = "Coin Label";
            // 
            // label_label_15
            // 
            this.label_label_15.AutoSize = true;
            this.label_label_15.Location = new System.Drawing.Point(174, 393);
            this.label_label_15.Name = "label_label_15";
            this.label_label_15.Size = new System.Drawing.Size(13, 13);
            this.label_label_15.TabIndex = 62;
            this.label_label_15.Text = "_";
            // 
            // label_label_14
            // 
            this.label_label_14.AutoSize = true;
            this.label_label_14.Location = new System.Drawing.Point(174, 370);
            this.label_label_14.Name = "label_label_14";
            this.label_label_14.Size = new System.Drawing.Size(13, 13);
            this.label_label_14.TabIndex = 61;
            this.label_label_14.Text = "_";
            // 
            // label_label_13
            // 
            this.label_label_13.AutoSize = true;
            this.label_label_13.Location = new System.Drawing.Point(174, 347);
            this.label_label_13.Name = "label_label_13";
            this.label_label_13.Size = new System.Drawing.Size(13, 13);
            this.label_label_13.TabIndex = 60;
            this.label_label_13.Text = "_";
            // 
            // label_label_12
            // 
            this.label_label_12.AutoSize = true;
            this.label_label_12.Location = new System.Drawing.Point(174, 324);
            this.label_label_12.Name = "label_label_12";
            this.label_label_12.Size = new System.Drawing.Size(13, 13);
            this.label_label_12.TabIndex = 59;
            this.label_label_12.Text = "_";
            // 
            // label_label_11
            // 
            this.label_label_11.AutoSize = true;
            this.label_label_11.Location = new System.Drawing.Point(174, 301);
            this.label_label_11.Name = "label_label_11";
            this.label_label_11.Size = new System.Drawing.Size(13, 13);
            this.label_label_11.TabIndex = 58;
            this.label_label_11.Text = "_";
            // 
            // label_label_10
            // 
            this.label_label_10.AutoSize = true;
            this.label_label_10.Location = new System.Drawing.Point(174, 278);
            this.label_label_10.Name = "label_label_10";
            this.label_label_10.Size = new System.Drawing.Size(13, 13);
            this.label_label_10.TabIndex = 57;
            this.label_label_10.Text = "_";
            // 
            // label_label_9
            // 
            this.label_label_9.AutoSize = true;
            this.label_label_9.Location = new System.Drawing.Point(174, 255);
            this.label_label_9.Name = "label_label_9";
            this.label_label_9.Size = new System.Drawing.Size(13, 13);
            this.label_label_9.TabIndex = 56;
            this.label_label_9.Text = "_";
            // 
            // label_label_8
            // 
            this.label_label_8.AutoSize = true;
            this.label_label_8.Location = new System.Drawing.Point(174, 232);
            this.label_label_8.Name = "label_label_8";
            this.label_label_8.Size = new System.Drawing.Size(13, 13);
            this.label_label_8.TabIndex = 55;
            this.label_label_8.Text = "_";
            // 
            // label_label_7
            // 
            this.label_label_7.AutoSize = true;
            this.label_label_7.Location = new System.Drawing.Point(174, 209);
            this.label_label_7.Name = "label_label_7";
            this.label_label_7.Size = new System.Drawing.Size(13, 13);
            this.label_label_7.TabIndex = 54;
            this.label_label_7.Text = "_";
            // 
            // label_label_6
            // 
            this.label_label_6.AutoSize = true;
            this.label_label_6.Location = new System.Drawing.Point(174, 186);
            this.label_label_6.Name = "label_label_6";
            this.label_label_6.Size = new System.Drawing.Size(13, 13);
            this.label_label_6.TabIndex = 53;
            this.label_label_6.Text = "_";
            // 
            // label_label_5
            // 
            this.label_label_5.AutoSize = true;
            this.label_label_5.Location = new System.Drawing.Point(174, 163);
            this.label_label_5.Name = "label_label_5";
            this.label_label_5.Size = new System.Drawing.Size(13, 13);
            this.label_label_5.TabIndex = 52;
            this.label_label_5.Text = "_";
            // 
            // label_label_4
            // 
            this.label_label_4.AutoSize = true;
            this.label_label_4.Location = new System.Drawing.Point(174, 140);
            this.label_label_4.Name = "label_label_4";
            this.label_label_4.Size = new System.Drawing.Size(13, 13);
            this.label_label_4.TabIndex = 51;
            this.label_label_4.Text = "_";
            // 
            // label_label_3
            // 
            this.label_label_3.AutoSize = true;
            this.label_label_3.Location = new System.Drawing.Point(174, 120);
            this.label_label_3.Name = "label_label_3";
            this.label_label_3.Size = new System.Drawing.Size(13, 13);
            this.label_label_3.TabIndex = 50;
            this.label_label_3.Text = "_";
            // 
            // label_label_2
            // 
            this.label_label_2.AutoSize = true;
            this.label_label_2.Location = new System.Drawing.Point(174, 94);
            this.label_label_2.Name = "label_label_2";
            this.label_label_2.Size = new System.Drawing.Size(13, 13);
            this.label_label_2.TabIndex = 49;
            this.label_label_2.Text = "_";
            // 
            // label_label_1
            // 
            this.label_label_1.AutoSize = true;
            this.label_label_1.Location = new System.Drawing.Point(174, 71);
            this.label_label_1.Name = "label_label_1";
            this.label_label_1.Size = new System.Drawing.Size(13, 13);
            this.label_label_1.TabIndex = 48;
            this.label_label_1.Text = "_";
            // 
            // label_label_0
            // 
            this.label_label_0.AutoSize = true;
            this.label_label_0.Location = new System.Drawing.Point(174, 48);
            this.label_label_0.Name = "label_label_0";
            this.label_label_0.Size = new System.Drawing.Size(13, 13);
            this.label_label_0.TabIndex = 47;
            this.label_label_0.Text = "_";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(115, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Cat";
            // 
            // label_cnt_15
            // 
            this.label_cnt_15.AutoSize = true;
            this.label_cnt_15.Location = new System.Drawing.Point(120, 393);
            this.label_cnt_15.Name = "label_cnt_15";
            this.label_cnt_15.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_15.TabIndex = 46;
            this.label_cnt_15.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(17, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Name";
            // 
            // label_cnt_14
            // 
            this.label_cnt_14.AutoSize = true;
            this.label_cnt_14.Location = new System.Drawing.Point(120, 370);
            this.label_cnt_14.Name = "label_cnt_14";
            this.label_cnt_14.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_14.TabIndex = 45;
            this.label_cnt_14.Text = "0";
            // 
            // label_cnt_13
            // 
            this.label_cnt_13.AutoSize = true;
            this.label_cnt_13.Location = new System.Drawing.Point(120, 347);
            this.label_cnt_13.Name = "label_cnt_13";
            this.label_cnt_13.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_13.TabIndex = 44;
            this.label_cnt_13.Text = "0";
            // 
            // label_cnt_12
            // 
            this.label_cnt_12.AutoSize = true;
            this.label_cnt_12.Location = new System.Drawing.Point(120, 324);
            this.label_cnt_12.Name = "label_cnt_12";
            this.label_cnt_12.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_12.TabIndex = 43;
            this.label_cnt_12.Text = "0";
            // 
            // label_cnt_11
            // 
            this.label_cnt_11.AutoSize = true;
            this.label_cnt_11.Location = new System.Drawing.Point(120, 301);
            this.label_cnt_11.Name = "label_cnt_11";
            this.label_cnt_11.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_11.TabIndex = 42;
            this.label_cnt_11.Text = "0";
            // 
            // label_cnt_10
            // 
            this.label_cnt_10.AutoSize = true;
            this.label_cnt_10.Location = new System.Drawing.Point(120, 278);
            this.label_cnt_10.Name = "label_cnt_10";
            this.label_cnt_10.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_10.TabIndex = 41;
            this.label_cnt_10.Text = "0";
            // 
            // label_cnt_9
            // 
            this.label_cnt_9.AutoSize = true;
            this.label_cnt_9.Location = new System.Drawing.Point(120, 255);
            this.label_cnt_9.Name = "label_cnt_9";
            this.label_cnt_9.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_9.TabIndex = 40;
            this.label_cnt_9.Text = "0";
            // 
            // label_cnt_8
            // 
            this.label_cnt_8.AutoSize = true;
            this.label_cnt_8.Location = new System.Drawing.Point(120, 232);
            this.label_cnt_8.Name = "label_cnt_8";
            this.label_cnt_8.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_8.TabIndex = 39;
            this.label_cnt_8.Text = "0";
            // 
            // label_cnt_7
            // 
            this.label_cnt_7.AutoSize = true;
            this.label_cnt_7.Location = new System.Drawing.Point(120, 209);
            this.label_cnt_7.Name = "label_cnt_7";
            this.label_cnt_7.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_7.TabIndex = 38;
            this.label_cnt_7.Text = "0";
            // 
            // label_cnt_6
            // 
            this.label_cnt_6.AutoSize = true;
            this.label_cnt_6.Location = new System.Drawing.Point(120, 186);
            this.label_cnt_6.Name = "label_cnt_6";
            this.label_cnt_6.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_6.TabIndex = 37;
            this.label_cnt_6.Text = "0";
            // 
            // label_cnt_5
            // 
            this.label_cnt_5.AutoSize = true;
            this.label_cnt_5.Location = new System.Drawing.Point(120, 163);
            this.label_cnt_5.Name = "label_cnt_5";
            this.label_cnt_5.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_5.TabIndex = 36;
            this.label_cnt_5.Text = "0";
            // 
            // label_cnt_4
            // 
            this.label_cnt_4.AutoSize = true;
            this.label_cnt_4.Location = new System.Drawing.Point(120, 140);
            this.label_cnt_4.Name = "label_cnt_4";
            this.label_cnt_4.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_4.TabIndex = 35;
            this.label_cnt_4.Text = "0";
            // 
            // label_cnt_3
            // 
            this.label_cnt_3.AutoSize = true;
            this.label_cnt_3.Location = new System.Drawing.Point(120, 120);
            this.label_cnt_3.Name = "label_cnt_3";
            this.label_cnt_3.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_3.TabIndex = 34;
            this.label_cnt_3.Text = "0";
            // 
            // label_cnt_2
            // 
            this.label_cnt_2.AutoSize = true;
            this.label_cnt_2.Location = new System.Drawing.Point(120, 94);
            this.label_cnt_2.Name = "label_cnt_2";
            this.label_cnt_2.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_2.TabIndex = 33;
            this.label_cnt_2.Text = "0";
            // 
            // label_cnt_1
            // 
            this.label_cnt_1.AutoSize = true;
            this.label_cnt_1.Location = new System.Drawing.Point(120, 71);
            this.label_cnt_1.Name = "label_cnt_1";
            this.label_cnt_1.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_1.TabIndex = 32;
            this.label_cnt_1.Text = "0";
            // 
            // label_cnt_0
            // 
            this.label_cnt_0.AutoSize = true;
            this.label_cnt_0.Location = new System.Drawing.Point(120, 51);
            this.label_cnt_0.Name = "label_cnt_0";
            this.label_cnt_0.Size = new System.Drawing.Size(13, 13);
            this.label_cnt_0.TabIndex = 31;
            this.label_cnt_0.Text = "0";
            // 
            // checkBox_coin_15
            // 
            this.checkBox_coin_15.AutoSize = true;
            this.checkBox_coin_15.Enabled = false;
            this.checkBox_coin_15.Location = new System.Drawing.Point(7, 392);
            this.checkBox_coin_15.Name = "checkBox_coin_15";
            this.checkBox_coin_15.Size = new System.Drawing.Size(38, 17);
            this.checkBox_coin_15.TabIndex = 18;
            this.checkBox_coin_15.Text = "16";
            this.checkBox_coin_15.UseVisualStyleBackColor = true;
            this.checkBox_coin_15.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_14
            // 
            this.checkBox_coin_14.AutoSize = true;
            this.checkBox_coin_14.Enabled = false;
            this.checkBox_coin_14.Location = new System.Drawing.Point(7, 369);
            this.checkBox_coin_14.Name = "checkBox_coin_14";
            this.checkBox_coin_14.Size = new System.Drawing.Size(38, 17);
            this.checkBox_coin_14.TabIndex = 17;
            this.checkBox_coin_14.Text = "15";
            this.checkBox_coin_14.UseVisualStyleBackColor = true;
            this.checkBox_coin_14.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_13
            // 
            this.checkBox_coin_13.AutoSize = true;
            this.checkBox_coin_13.Enabled = false;
            this.checkBox_coin_13.Location = new System.Drawing.Point(7, 346);
            this.checkBox_coin_13.Name = "checkBox_coin_13";
            this.checkBox_coin_13.Size = new System.Drawing.Size(38, 17);
            this.checkBox_coin_13.TabIndex = 16;
            this.checkBox_coin_13.Text = "14";
            this.checkBox_coin_13.UseVisualStyleBackColor = true;
            this.checkBox_coin_13.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_12
            // 
            this.checkBox_coin_12.AutoSize = true;
            this.checkBox_coin_12.Enabled = false;
            this.checkBox_coin_12.Location = new System.Drawing.Point(7, 323);
            this.checkBox_coin_12.Name = "checkBox_coin_12";
            this.checkBox_coin_12.Size = new System.Drawing.Size(38, 17);
            this.checkBox_coin_12.TabIndex = 15;
            this.checkBox_coin_12.Text = "13";
            this.checkBox_coin_12.UseVisualStyleBackColor = true;
            this.checkBox_coin_12.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_11
            // 
            this.checkBox_coin_11.AutoSize = true;
            this.checkBox_coin_11.Enabled = false;
            this.checkBox_coin_11.Location = new System.Drawing.Point(7, 300);
            this.checkBox_coin_11.Name = "checkBox_coin_11";
            this.checkBox_coin_11.Size = new System.Drawing.Size(38, 17);
            this.checkBox_coin_11.TabIndex = 11;
            this.checkBox_coin_11.Text = "12";
            this.checkBox_coin_11.UseVisualStyleBackColor = true;
            this.checkBox_coin_11.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_10
            // 
            this.checkBox_coin_10.AutoSize = true;
            this.checkBox_coin_10.Enabled = false;
            this.checkBox_coin_10.Location = new System.Drawing.Point(7, 277);
            this.checkBox_coin_10.Name = "checkBox_coin_10";
            this.checkBox_coin_10.Size = new System.Drawing.Size(38, 17);
            this.checkBox_coin_10.TabIndex = 10;
            this.checkBox_coin_10.Text = "11";
            this.checkBox_coin_10.UseVisualStyleBackColor = true;
            this.checkBox_coin_10.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_9
            // 
            this.checkBox_coin_9.AutoSize = true;
            this.checkBox_coin_9.Enabled = false;
            this.checkBox_coin_9.Location = new System.Drawing.Point(7, 254);
            this.checkBox_coin_9.Name = "checkBox_coin_9";
            this.checkBox_coin_9.Size = new System.Drawing.Size(38, 17);
            this.checkBox_coin_9.TabIndex = 9;
            this.checkBox_coin_9.Text = "10";
            this.checkBox_coin_9.UseVisualStyleBackColor = true;
            this.checkBox_coin_9.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_8
            // 
            this.checkBox_coin_8.AutoSize = true;
            this.checkBox_coin_8.Enabled = false;
            this.checkBox_coin_8.Location = new System.Drawing.Point(7, 231);
            this.checkBox_coin_8.Name = "checkBox_coin_8";
            this.checkBox_coin_8.Size = new System.Drawing.Size(32, 17);
            this.checkBox_coin_8.TabIndex = 8;
            this.checkBox_coin_8.Text = "9";
            this.checkBox_coin_8.UseVisualStyleBackColor = true;
            this.checkBox_coin_8.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_7
            // 
            this.checkBox_coin_7.AutoSize = true;
            this.checkBox_coin_7.Enabled = false;
            this.checkBox_coin_7.Location = new System.Drawing.Point(7, 208);
            this.checkBox_coin_7.Name = "checkBox_coin_7";
            this.checkBox_coin_7.Size = new System.Drawing.Size(32, 17);
            this.checkBox_coin_7.TabIndex = 7;
            this.checkBox_coin_7.Text = "8";
            this.checkBox_coin_7.UseVisualStyleBackColor = true;
            this.checkBox_coin_7.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_6
            // 
            this.checkBox_coin_6.AutoSize = true;
            this.checkBox_coin_6.Enabled = false;
            this.checkBox_coin_6.Location = new System.Drawing.Point(7, 185);
            this.checkBox_coin_6.Name = "checkBox_coin_6";
            this.checkBox_coin_6.Size = new System.Drawing.Size(32, 17);
            this.checkBox_coin_6.TabIndex = 6;
            this.checkBox_coin_6.Text = "7";
            this.checkBox_coin_6.UseVisualStyleBackColor = true;
            this.checkBox_coin_6.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_5
            // 
            this.checkBox_coin_5.AutoSize = true;
            this.checkBox_coin_5.Enabled = false;
            this.checkBox_coin_5.Location = new System.Drawing.Point(7, 162);
            this.checkBox_coin_5.Name = "checkBox_coin_5";
            this.checkBox_coin_5.Size = new System.Drawing.Size(32, 17);
            this.checkBox_coin_5.TabIndex = 5;
            this.checkBox_coin_5.Text = "6";
            this.checkBox_coin_5.UseVisualStyleBackColor = true;
            this.checkBox_coin_5.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_4
            // 
            this.checkBox_coin_4.AutoSize = true;
            this.checkBox_coin_4.Enabled = false;
            this.checkBox_coin_4.Location = new System.Drawing.Point(7, 139);
            this.checkBox_coin_4.Name = "checkBox_coin_4";
            this.checkBox_coin_4.Size = new System.Drawing.Size(32, 17);
            this.checkBox_coin_4.TabIndex = 4;
            this.checkBox_coin_4.Text = "5";
            this.checkBox_coin_4.UseVisualStyleBackColor = true;
            this.checkBox_coin_4.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_3
            // 
            this.checkBox_coin_3.AutoSize = true;
            this.checkBox_coin_3.Enabled = false;
            this.checkBox_coin_3.Location = new System.Drawing.Point(7, 116);
            this.checkBox_coin_3.Name = "checkBox_coin_3";
            this.checkBox_coin_3.Size = new System.Drawing.Size(32, 17);
            this.checkBox_coin_3.TabIndex = 3;
            this.checkBox_coin_3.Text = "4";
            this.checkBox_coin_3.UseVisualStyleBackColor = true;
            this.checkBox_coin_3.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_2
            // 
            this.checkBox_coin_2.AutoSize = true;
            this.checkBox_coin_2.Enabled = false;
            this.checkBox_coin_2.Location = new System.Drawing.Point(7, 93);
            this.checkBox_coin_2.Name = "checkBox_coin_2";
            this.checkBox_coin_2.Size = new System.Drawing.Size(32, 17);
            this.checkBox_coin_2.TabIndex = 2;
            this.checkBox_coin_2.Text = "3";
            this.checkBox_coin_2.UseVisualStyleBackColor = true;
            this.checkBox_coin_2.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_1
            // 
            this.checkBox_coin_1.AutoSize = true;
            this.checkBox_coin_1.Enabled = false;
            this.checkBox_coin_1.Location = new System.Drawing.Point(7, 70);
            this.checkBox_coin_1.Name = "checkBox_coin_1";
            this.checkBox_coin_1.Size = new System.Drawing.Size(32, 17);
            this.checkBox_coin_1.TabIndex = 1;
            this.checkBox_coin_1.Text = "2";
            this.checkBox_coin_1.UseVisualStyleBackColor = true;
            this.checkBox_coin_1.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_coin_0
            // 
            this.checkBox_coin_0.AutoSize = true;
            this.checkBox_coin_0.Enabled = false;
            this.checkBox_coin_0.Location = new System.Drawing.Point(7, 47);
            this.checkBox_coin_0.Name = "checkBox_coin_0";
            this.checkBox_coin_0.Size = new System.Drawing.Size(32, 17);
            this.checkBox_coin_0.TabIndex = 0;
            this.checkBox_coin_0.Text = "1";
            this.checkBox_coin_0.UseVisualStyleBackColor = true;
            this.checkBox_coin_0.Click += new System.EventHandler(this.checkBox_coin_0_Click_1);
            // 
            // checkBox_valid_master_enable
            // 
            this.checkBox_valid_master_enable.AutoSize = true;
            this.checkBox_valid_master_enable.Enabled = false;
            this.checkBox_valid_master_enable.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox_valid_master_enable.ForeColor = System.Drawing.Color.Blue;
            this.checkBox_valid_master_enable.Location = new System.Drawing.Point(346, 152);
            this.checkBox_valid_master_enable.Name = "checkBox_valid_master_enable";
            this.checkBox_valid_master_enable.Size = new System.Drawing.Size(107, 17);
            this.checkBox_valid_master_enable.TabIndex = 12;
            this.checkBox_valid_master_enable.Text = "Master Enable";
            this.checkBox_valid_master_enable.UseVisualStyleBackColor = true;
            this.checkBox_valid_master_enable.Visible = false;
            this.checkBox_valid_master_enable.Click += new System.EventHandler(this.checkBox_valid_master_enable_Click);
            // 
            // SDKPlusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(618, 446);
            this.Controls.Add(this.groupBox_coin_valid);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBox_devices);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.checkBox_valid_master_enable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SDKPlusForm";
            this.Text = " SP Basic   v.1.0.0.2  Valrara 2011 ";
            this.Load += new System.EventHandler(this.SDKPlusForm_Load);
            this.groupBox_coin_valid.ResumeLayout(false);
            this.groupBox_coin_valid.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ListBox listBox1;
        private ListBox listBox_devices;
        private Label label1;
        private Label label2;
        private GroupBox groupBox_coin_valid;
        private Label label_cnt_15;
        private Label label_cnt_14;
        private Label label_cnt_13;
        private Label label_cnt_12;
        private Label label_cnt_11;
        private Label label_cnt_10;
        private Label label_cnt_9;
        private Label label_cnt_8;
        private Label label_cnt_7;
        private Label label_cnt_6;
        private Label label_cnt_5;
        private Label label_cnt_4;
        private Label label_cnt_3;
        private Label label_cnt_2;
        private Label label_cnt_1;
        private Label label_cnt_0;
        private CheckBox checkBox_coin_15;
        private CheckBox checkBox_coin_14;
        private CheckBox checkBox_coin_13;
        private CheckBox checkBox_coin_12;
        private CheckBox checkBox_valid_master_enable;
        private CheckBox checkBox_coin_11;
        private CheckBox checkBox_coin_10;
        private CheckBox checkBox_coin_9;
        private CheckBox checkBox_coin_8;
        private CheckBox checkBox_coin_7;
        private CheckBox checkBox_coin_6;
        private CheckBox checkBox_coin_5;
        private CheckBox checkBox_coin_4;
        private CheckBox checkBox_coin_3;
        private CheckBox checkBox_coin_2;
        private CheckBox checkBox_coin_1;
        private CheckBox checkBox_coin_0;
        private Label label3;
        private Label label4;
        private Label label_label_0;
        private Label label_label_1;
        private Label label_label_15;
        private Label label_label_14;
        private Label label_label_13;
        private Label label_label_12;
        private Label label_label_11;
        private Label label_label_10;
        private Label label_label_9;
        private Label label_label_8;
        private Label label_label_7;
        private Label label_label_6;
        private Label label_label_5;
        private Label label_label_4;
        private Label label_label_3;
        private Label label_label_2;
        private Label label22;
        private Label label_coins_rolled_15;
        private Label label_coins_rolled_14;
        private Label label_coins_rolled_13;
        private Label label_coins_rolled_12;
        private Label label_coins_rolled_11;
        private Label label_coins_rolled_10;
        private Label label_coins_rolled_9;
        private Label label_coins_rolled_8;
        private Label label_coins_rolled_7;
        private Label label_coins_rolled_6;
        private Label label_coins_rolled_5;
        private Label label_coins_rolled_4;
        private Label label_coins_rolled_3;
        private Label label_coins_rolled_2;
        private Label label_coins_rolled_1;
        private Label label_coins_rolled_0;
        private Label label5;
    }

}
