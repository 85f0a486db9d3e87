namespace Belnevan.MyWebTools
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Belnevan.CommonService2;
    using ThoughtWorks.QRCode.Codec;

    public class QRCodeForm : Form, IQRCode
    {
        private PictureBox picEncode;
        private TextBox txtEncodeData;
        private Button btnEncode;
        private ComboBox cboCorrectionLevel;
        private Label lblCorrectionLevel;
        private TextBox txtSize;
        private Label lblSize;
        private ComboBox cboVersion;
        private Label lblVersion;
        private ComboBox cboEncoding;
        private Label lblEncoding;
        private IContainer components = null;

        public QRCodeForm()
        {
            this.InitializeComponent();
        }

        private void QRCodeForm_Load(object sender, EventArgs e)
        {
            // These indexes point into the Items lists built in InitializeComponent, so reordering
            // or adding items there changes which defaults get picked.
            this.cboEncoding.SelectedIndex = 2;
            this.cboVersion.SelectedIndex = 6;
            this.cboCorrectionLevel.SelectedIndex = 1;
        }

        private void btnEncode_Click(object sender, EventArgs e)
        {
            // Text that is empty or only whitespace is refused before any encoder is built.
            bool flag = !(this.txtEncodeData.Text.Trim() == string.Empty);
            if (!flag)
            {
                MessageBox.Show(StringDecoder.Decode("RABhAHQAYQAgAG0AdQBzAHQAIABuAG8AdAAgAGIAZQAgAGUAbQBwAHQAeQAuAA=="));
            }
            else
            {
                QRCodeEncoder enc = new QRCodeEncoder();
                String mode = this.cboEncoding.Text;

                // The mode is matched against the combo item text. If nothing matches, the encoder
                // keeps the mode it was constructed with.
                flag = !(mode == StringDecoder.Decode("QgB5AHQAZQA="));
                if (!flag)
                    enc.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                else {
                    flag = !(mode == StringDecoder.Decode("QQBsAHAAaABhAE4AdQBtAGUAcgBpAGMA"));
                    if(!flag)
                        enc.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC;
                    else {
                        flag = !(mode == StringDecoder.Decode("TgB1AG0AZQByAGkAYwA="));
                        if(!flag)
                            enc.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.NUMERIC;
                    }
                }

                // Convert.ToInt16 throws on non-numeric text, on an empty box and on values
                // outside -32768..32767, and any of these stops the encode here.
                try
                {
                    Int16 scale = System.Convert.ToInt16(this.txtSize.Text);
                    enc.QRCodeScale = scale;
                }
                catch (Exception)
                {
                    MessageBox.Show(StringDecoder.Decode("SQBuAHYAYQBsAGkAZAAgAHMAaQB6AGUAIQA="));
                    return;
                }
                // A failed version parse only warns and does not return, so encoding goes on with
                // the encoder's existing version.
                try
                {
                    Int16 version = System.Convert.ToInt16(this.cboVersion.Text);
                    enc.QRCodeVersion = version;
                }
                catch (Exception)
                {
                    MessageBox.Show(StringDecoder.Decode("SQBuAHYAYQBsAGkAZAAgAHYAZQByAHMAaQBvAG4AIAAhAA=="));
                }
                // These strings must stay identical to the cboCorrectionLevel items; with no match
                // the encoder's own level is used.
                String level = this.cboCorrectionLevel.Text;
                if (level == StringDecoder.Decode("TAA="))
                    enc.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.L;
                else if (level == StringDecoder.Decode("TQA="))
                    enc.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
                else if (level == StringDecoder.Decode("UQA="))
                    enc.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.Q;
                else if (level == StringDecoder.Decode("SAA="))
                    enc.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
                String encodeString = this.txtEncodeData.Text;
                Image image = enc.Encode(encodeString);
                this.picEncode.Image = image;
            }
        }
               

        public Form QRFrom
        {
            get{
                return this;
            }
        }

        /// <summary>
        /// The form is shown first, then the text is set and encoded through the click handler.
        /// Empty text brings up the same warning as a button click.
        /// </summary>
        public void ShowText(string text)
        {
            base.Show();
            this.txtEncodeData.Text = text;
            this.btnEncode_Click(null, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.picEncode = new PictureBox();
            this.txtEncodeData = new TextBox();
            this.btnEncode = new Button();
            this.cboCorrectionLevel = new ComboBox();
            this.lblCorrectionLevel = new Label();
            this.txtSize = new TextBox();
            this.lblSize = new Label();
            this.cboVersion = new ComboBox();
            this.lblVersion = new Label();
            this.cboEncoding = new ComboBox();
            this.lblEncoding = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.picEncode)).BeginInit();
            this.SuspendLayout();
            //
            //picEncode
            //
            this.picEncode.BackColor = System.Drawing.Color.White;
            this.picEncode.Location = new System.Drawing.Point(28, 138);
            this.picEncode.Name = StringDecoder.Decode("cABpAGMARQBuAGMAbwBkAGUA");
            this.picEncode.Size = new System.Drawing.Size(532, 366);
            this.picEncode.TabIndex = 1;
            this.picEncode.TabStop = false;
            //
            //txtEncodeData
            //
            this.txtEncodeData.Location = new System.Drawing.Point(28, 26);
            this.txtEncodeData.Name = StringDecoder.Decode("dAB4AHQARQBuAGMAbwBkAGUARABhAHQAYQA=");
            this.txtEncodeData.Size = new System.Drawing.Size(451, 21);
            this.txtEncodeData.TabIndex = 2;
            //
            //btnEncode
            //
            this.btnEncode.Location = new System.Drawing.Point(485, 24);
            this.btnEncode.Name = StringDecoder.Decode("YgB1AHQAdABvAG4AMQA=");
            this.btnEncode.Size = new System.Drawing.Size(75, 23);
            this.btnEncode.TabIndex = 3;
            this.btnEncode.Text = StringDecoder.Decode("H3UQYg==");
            this.btnEncode.UseVisualStyleBackColor = true;
            this.btnEncode.Click += new EventHandler(this.btnEncode_Click);
            //
            //cboCorrectionLevel
            //
            this.cboCorrectionLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCorrectionLevel.FormattingEnabled = true;
            this.cboCorrectionLevel.Items.AddRange(new object[] {
            StringDecoder.Decode("TAA="),
            StringDecoder.Decode("TQA="),
            StringDecoder.Decode("UQA="),
            StringDecoder.Decode("SAA=")});
            this.cboCorrectionLevel.Location = new System.Drawing.Point(366, 62);
            this.cboCorrectionLevel.Name = StringDecoder.Decode("YwBiAG8AQwBvAHIAcgBlAGMAdABpAG8AbgBMAGUAdgBlAGwA");
            this.cboCorrectionLevel.Size = new System.Drawing.Size(95, 20);
            this.cboCorrectionLevel.TabIndex = 18;
            //
            //lblCorrectionLevel
            //
            this.lblCorrectionLevel.AutoSize = true;
            this.lblCorrectionLevel.Location = new System.Drawing.Point(276, 65);
            this.lblCorrectionLevel.Name = StringDecoder.Decode("bABhAGIAZQBsADUA");
            this.lblCorrectionLevel.Size = new System.Drawing.Size(65, 12);
            this.lblCorrectionLevel.TabIndex = 17;
            this.lblCorrectionLevel.Text = StringDecoder.Decode("IWhja6d+K1Ia/w==");
            //
            //txtSize
            //
            this.txtSize.Location = new System.Drawing.Point(366, 96);
            this.txtSize.Name = StringDecoder.Decode("dAB4AHQAUwBpAHoAZQA=");
            this.txtSize.Size = new System.Drawing.Size(43, 21);
            this.txtSize.TabIndex = 16;
            this.txtSize.Text = StringDecoder.Decode("NgA=");
            //
            //lblSize
            //
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(277, 99);
            this.lblSize.Name = StringDecoder.Decode("bABhAGIAZQBsADQA");
            this.lblSize.Size = new System.Drawing.Size(41, 12);
            this.lblSize.TabIndex = 15;
            this.lblSize.Text = StringDecoder.Decode("J1kPXBr/");
            //
            //cboVersion
            //
            this.cboVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVersion.FormattingEnabled = true;
            this.cboVersion.Items.AddRange(new object[] {
            StringDecoder.Decode("MQA="),
            StringDecoder.Decode("MgA="),
            StringDecoder.Decode("MwA="),
            StringDecoder.Decode("NAA="),
            StringDecoder.Decode("NQA="),
            StringDecoder.Decode("NgA="),
            StringDecoder.Decode("NwA="),
            StringDecoder.Decode("OAA="),
            StringDecoder.Decode("OQA="),
            StringDecoder.Decode("MQAwAA=="),
            StringDecoder.Decode("MQAxAA=="),
            StringDecoder.Decode("MQAyAA=="),
            StringDecoder.Decode("MQAzAA=="),
            StringDecoder.Decode("MQA0AA=="),
            StringDecoder.Decode("MQA1AA=="),
            StringDecoder.Decode("MQA2AA=="),
            StringDecoder.Decode("MQA3AA=="),
            StringDecoder.Decode("MQA4AA=="),
            StringDecoder.Decode("MQA5AA=="),
            StringDecoder.Decode("MgAwAA=="),
            StringDecoder.Decode("MgAxAA=="),
            StringDecoder.Decode("MgAyAA=="),
            StringDecoder.Decode("MgAzAA=="),
            StringDecoder.Decode("NAAwAA=="),
            StringDecoder.Decode("MgA1AA=="),
            StringDecoder.Decode("MgA2AA=="),
            StringDecoder.Decode("MgA3AA=="),
            StringDecoder.Decode("MgA4AA=="),
            StringDecoder.Decode("MgA5AA=="),
            StringDecoder.Decode("MwAwAA=="),
            StringDecoder.Decode("MwAxAA=="),
            StringDecoder.Decode("MwAyAA=="),
            StringDecoder.Decode("MwAzAA=="),
            StringDecoder.Decode("MwA0AA=="),
            StringDecoder.Decode("MwA1AA=="),
            StringDecoder.Decode("MwA2AA=="),
            StringDecoder.Decode("MwA3AA=="),
            StringDecoder.Decode("MwA4AA=="),
            StringDecoder.Decode("MwA5AA=="),
            StringDecoder.Decode("NAAwAA==")});
            this.cboVersion.Location = new System.Drawing.Point(96, 97);
            this.cboVersion.Name = StringDecoder.Decode("YwBiAG8AVgBlAHIAcwBpAG8AbgA=");
            this.cboVersion.Size = new System.Drawing.Size(157, 20);
            this.cboVersion.TabIndex = 14;
            //
            //lblVersion
            //
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(32, 101);
            this.lblVersion.Name = StringDecoder.Decode("bABhAGIAZQBsADMA");
            this.lblVersion.Size = new System.Drawing.Size(41, 12);
            this.lblVersion.TabIndex = 13;
            this.lblVersion.Text = StringDecoder.Decode("SHIsZxr/");
            //
            //cboEncoding
            //
            this.cboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEncoding.FormattingEnabled = true;
            this.cboEncoding.Items.AddRange(new object[] {
            StringDecoder.Decode("QQBsAHAAaABhAE4AdQBtAGUAcgBpAGMA"),
            StringDecoder.Decode("TgB1AG0AZQByAGkAYwA="),
            StringDecoder.Decode("QgB5AHQAZQA=")});
            this.cboEncoding.Location = new System.Drawing.Point(96, 62);
            this.cboEncoding.Name = StringDecoder.Decode("YwBiAG8ARQBuAGMAbwBkAGkAbgBnAA==");
            this.cboEncoding.Size = new System.Drawing.Size(157, 20);
            this.cboEncoding.TabIndex = 12;
            //
            //lblEncoding
            //
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.Location = new System.Drawing.Point(32, 69);
            this.lblEncoding.Name = StringDecoder.Decode("bABhAGIAZQBsADIA");
            this.lblEncoding.Size = new System.Drawing.Size(41, 12);
            this.lblEncoding.TabIndex = 11;
            this.lblEncoding.Text = StringDecoder.Decode("Fn8BeBr/");
            //
            //QRCodeForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(588, 521);
            this.Controls.Add(this.cboCorrectionLevel);
            this.Controls.Add(this.lblCorrectionLevel);
            this.Controls.Add(this.txtSize);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.cboVersion);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.cboEncoding);
            this.Controls.Add(this.lblEncoding);
            this.Controls.Add(this.btnEncode);
            this.Controls.Add(this.txtEncodeData);
            this.Controls.Add(this.picEncode);
            this.Name = StringDecoder.Decode("UQBSAEMAbwBkAGUARgBvAHIAbQA=");
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = StringDecoder.Decode("jE70fgF4H3UQYg==");
            this.Load += new EventHandler(this.QRCodeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picEncode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        static QRCodeForm()
        {
        }
    }
}
