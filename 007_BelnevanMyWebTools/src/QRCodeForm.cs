/*
 * Builds a QR code picture from text with the ThoughtWorks encoder, inside a WinForms window that
 * also serves as an IQRCode. On each encode, the dropdowns for mode, version and error correction
 * and the text box for scale are read and copied onto a fresh encoder. Empty text, a bad scale or
 * an encoder failure stops the run with a message box. ShowText lets other code show the window
 * and encode supplied text in one call, reusing the click handler.
 */
namespace Belnevan.MyWebTools
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Belnevan.CommonService2;
    using ThoughtWorks.QRCode.Codec;
    using Licensing;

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

        /// <summary>
        /// Picks the third encoding, seventh version and second correction item; this handler is
        /// wired in InitializeComponent, and the indexes must stay within the item lists added
        /// there or setting them throws.
        /// </summary>
        private void QRCodeForm_Load(object sender, EventArgs e)
        {
            this.cboEncoding.SelectedIndex = 2;
            this.cboVersion.SelectedIndex = 6;
            this.cboCorrectionLevel.SelectedIndex = 1;
        }

        private void btnEncode_Click(object sender, EventArgs e)
        {
            // Whitespace-only text counts as empty, but the text encoded later is the untrimmed
            // original.
            bool flag = !(this.txtEncodeData.Text.Trim() == string.Empty);
            if (!flag)
            {
                MessageBox.Show(LicenseLock.DecodeBase64Unicode("RABhAHQAYQAgAG0AdQBzAHQAIABuAG8AdAAgAGIAZQAgAGUAbQBwAHQAeQAuAA=="));
            }
            else
            {
                QRCodeEncoder enc = new QRCodeEncoder();
                // Each branch compares the selected item text with the same decoded string used to
                // fill the dropdown, so changing a list entry without its comparison leaves the
                // mode unset.
                String mode = this.cboEncoding.Text;

                flag = !(mode == LicenseLock.DecodeBase64Unicode("QgB5AHQAZQA="));
                if (!flag)
                    enc.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                else {
                    flag = !(mode == LicenseLock.DecodeBase64Unicode("QQBsAHAAaABhAE4AdQBtAGUAcgBpAGMA"));
                    if(!flag)
                        enc.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC;
                    else {
                        flag = !(mode == LicenseLock.DecodeBase64Unicode("TgB1AG0AZQByAGkAYwA="));
                        if(!flag)
                            enc.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.NUMERIC;
                    }
                }

                try
                {
                    // Convert.ToInt16 throws on non-digits or on values outside -32768..32767,
                    // such as 40000, and the handler then returns before encoding.
                    Int16 scale = System.Convert.ToInt16(this.txtSize.Text);
                    enc.QRCodeScale = scale;
                }
                catch (Exception)
                {
                    MessageBox.Show(LicenseLock.DecodeBase64Unicode("SQBuAHYAYQBsAGkAZAAgAHMAaQB6AGUAIQA="));
                    return;
                }
                try
                {
                    Int16 version = System.Convert.ToInt16(this.cboVersion.Text);
                    enc.QRCodeVersion = version;
                }
                catch (Exception)
                {
                    MessageBox.Show(LicenseLock.DecodeBase64Unicode("SQBuAHYAYQBsAGkAZAAgAHYAZQByAHMAaQBvAG4AIAAhAA=="));
                }
                // A level text that matches none of the four leaves the encoder's correction
                // setting untouched.
                String level = this.cboCorrectionLevel.Text;
                if (level == LicenseLock.DecodeBase64Unicode("TAA="))
                    enc.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.L;
                else if (level == LicenseLock.DecodeBase64Unicode("TQA="))
                    enc.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
                else if (level == LicenseLock.DecodeBase64Unicode("UQA="))
                    enc.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.Q;
                else if (level == LicenseLock.DecodeBase64Unicode("SAA="))
                    enc.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
                String encodeString = this.txtEncodeData.Text;
                // The encoder throws when the text does not fit the version or the mode, or the
                // size is zero: the user is told and the picture stays as it was.
                Image image;
                try
                {
                    image = enc.Encode(encodeString);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
                // The new image is installed before the old one is disposed, so the PictureBox is
                // never left holding a disposed image.
                Image old = this.picEncode.Image;
                this.picEncode.Image = image;
                if (null != old)
                    old.Dispose();
            }
        }
               

        public Form QRFrom
        {
            get{
                return this;
            }
        }

        /// <summary>
        /// Shows the form, then fills the text and runs the button's handler with a null sender,
        /// which the handler never reads.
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

        /// <summary>
        /// Creates, places and wires the controls and the Load handler; BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout bracket the setup so layout runs once at the end.
        /// </summary>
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
            this.picEncode.Name = LicenseLock.DecodeBase64Unicode("cABpAGMARQBuAGMAbwBkAGUA");
            this.picEncode.Size = new System.Drawing.Size(532, 366);
            this.picEncode.TabIndex = 1;
            this.picEncode.TabStop = false;
            //
            //txtEncodeData
            //
            this.txtEncodeData.Location = new System.Drawing.Point(28, 26);
            this.txtEncodeData.Name = LicenseLock.DecodeBase64Unicode("dAB4AHQARQBuAGMAbwBkAGUARABhAHQAYQA=");
            this.txtEncodeData.Size = new System.Drawing.Size(451, 21);
            this.txtEncodeData.TabIndex = 2;
            //
            //btnEncode
            //
            this.btnEncode.Location = new System.Drawing.Point(485, 24);
            this.btnEncode.Name = LicenseLock.DecodeBase64Unicode("YgB1AHQAdABvAG4AMQA=");
            this.btnEncode.Size = new System.Drawing.Size(75, 23);
            this.btnEncode.TabIndex = 3;
            this.btnEncode.Text = LicenseLock.DecodeBase64Unicode("H3UQYg==");
            this.btnEncode.UseVisualStyleBackColor = true;
            this.btnEncode.Click += new EventHandler(this.btnEncode_Click);
            //
            //cboCorrectionLevel
            //
            this.cboCorrectionLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCorrectionLevel.FormattingEnabled = true;
            this.cboCorrectionLevel.Items.AddRange(new object[] {
            LicenseLock.DecodeBase64Unicode("TAA="),
            LicenseLock.DecodeBase64Unicode("TQA="),
            LicenseLock.DecodeBase64Unicode("UQA="),
            LicenseLock.DecodeBase64Unicode("SAA=")});
            this.cboCorrectionLevel.Location = new System.Drawing.Point(366, 62);
            this.cboCorrectionLevel.Name = LicenseLock.DecodeBase64Unicode("YwBiAG8AQwBvAHIAcgBlAGMAdABpAG8AbgBMAGUAdgBlAGwA");
            this.cboCorrectionLevel.Size = new System.Drawing.Size(95, 20);
            this.cboCorrectionLevel.TabIndex = 18;
            //
            //lblCorrectionLevel
            //
            this.lblCorrectionLevel.AutoSize = true;
            this.lblCorrectionLevel.Location = new System.Drawing.Point(276, 65);
            this.lblCorrectionLevel.Name = LicenseLock.DecodeBase64Unicode("bABhAGIAZQBsADUA");
            this.lblCorrectionLevel.Size = new System.Drawing.Size(65, 12);
            this.lblCorrectionLevel.TabIndex = 17;
            this.lblCorrectionLevel.Text = LicenseLock.DecodeBase64Unicode("IWhja6d+K1Ia/w==");
            //
            //txtSize
            //
            this.txtSize.Location = new System.Drawing.Point(366, 96);
            this.txtSize.Name = LicenseLock.DecodeBase64Unicode("dAB4AHQAUwBpAHoAZQA=");
            this.txtSize.Size = new System.Drawing.Size(43, 21);
            this.txtSize.TabIndex = 16;
            this.txtSize.Text = LicenseLock.DecodeBase64Unicode("NgA=");
            //
            //lblSize
            //
            this.lblSize.AutoSize = true;
            this.lblSize.Location = new System.Drawing.Point(277, 99);
            this.lblSize.Name = LicenseLock.DecodeBase64Unicode("bABhAGIAZQBsADQA");
            this.lblSize.Size = new System.Drawing.Size(41, 12);
            this.lblSize.TabIndex = 15;
            this.lblSize.Text = LicenseLock.DecodeBase64Unicode("J1kPXBr/");
            //
            //cboVersion
            //
            this.cboVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboVersion.FormattingEnabled = true;
            this.cboVersion.Items.AddRange(new object[] {
            LicenseLock.DecodeBase64Unicode("MQA="),
            LicenseLock.DecodeBase64Unicode("MgA="),
            LicenseLock.DecodeBase64Unicode("MwA="),
            LicenseLock.DecodeBase64Unicode("NAA="),
            LicenseLock.DecodeBase64Unicode("NQA="),
            LicenseLock.DecodeBase64Unicode("NgA="),
            LicenseLock.DecodeBase64Unicode("NwA="),
            LicenseLock.DecodeBase64Unicode("OAA="),
            LicenseLock.DecodeBase64Unicode("OQA="),
            LicenseLock.DecodeBase64Unicode("MQAwAA=="),
            LicenseLock.DecodeBase64Unicode("MQAxAA=="),
            LicenseLock.DecodeBase64Unicode("MQAyAA=="),
            LicenseLock.DecodeBase64Unicode("MQAzAA=="),
            LicenseLock.DecodeBase64Unicode("MQA0AA=="),
            LicenseLock.DecodeBase64Unicode("MQA1AA=="),
            LicenseLock.DecodeBase64Unicode("MQA2AA=="),
            LicenseLock.DecodeBase64Unicode("MQA3AA=="),
            LicenseLock.DecodeBase64Unicode("MQA4AA=="),
            LicenseLock.DecodeBase64Unicode("MQA5AA=="),
            LicenseLock.DecodeBase64Unicode("MgAwAA=="),
            LicenseLock.DecodeBase64Unicode("MgAxAA=="),
            LicenseLock.DecodeBase64Unicode("MgAyAA=="),
            LicenseLock.DecodeBase64Unicode("MgAzAA=="),
            LicenseLock.DecodeBase64Unicode("MgA0AA=="),
            LicenseLock.DecodeBase64Unicode("MgA1AA=="),
            LicenseLock.DecodeBase64Unicode("MgA2AA=="),
            LicenseLock.DecodeBase64Unicode("MgA3AA=="),
            LicenseLock.DecodeBase64Unicode("MgA4AA=="),
            LicenseLock.DecodeBase64Unicode("MgA5AA=="),
            LicenseLock.DecodeBase64Unicode("MwAwAA=="),
            LicenseLock.DecodeBase64Unicode("MwAxAA=="),
            LicenseLock.DecodeBase64Unicode("MwAyAA=="),
            LicenseLock.DecodeBase64Unicode("MwAzAA=="),
            LicenseLock.DecodeBase64Unicode("MwA0AA=="),
            LicenseLock.DecodeBase64Unicode("MwA1AA=="),
            LicenseLock.DecodeBase64Unicode("MwA2AA=="),
            LicenseLock.DecodeBase64Unicode("MwA3AA=="),
            LicenseLock.DecodeBase64Unicode("MwA4AA=="),
            LicenseLock.DecodeBase64Unicode("MwA5AA=="),
            LicenseLock.DecodeBase64Unicode("NAAwAA==")});
            this.cboVersion.Location = new System.Drawing.Point(96, 97);
            this.cboVersion.Name = LicenseLock.DecodeBase64Unicode("YwBiAG8AVgBlAHIAcwBpAG8AbgA=");
            this.cboVersion.Size = new System.Drawing.Size(157, 20);
            this.cboVersion.TabIndex = 14;
            //
            //lblVersion
            //
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(32, 101);
            this.lblVersion.Name = LicenseLock.DecodeBase64Unicode("bABhAGIAZQBsADMA");
            this.lblVersion.Size = new System.Drawing.Size(41, 12);
            this.lblVersion.TabIndex = 13;
            this.lblVersion.Text = LicenseLock.DecodeBase64Unicode("SHIsZxr/");
            //
            //cboEncoding
            //
            this.cboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEncoding.FormattingEnabled = true;
            this.cboEncoding.Items.AddRange(new object[] {
            LicenseLock.DecodeBase64Unicode("QQBsAHAAaABhAE4AdQBtAGUAcgBpAGMA"),
            LicenseLock.DecodeBase64Unicode("TgB1AG0AZQByAGkAYwA="),
            LicenseLock.DecodeBase64Unicode("QgB5AHQAZQA=")});
            this.cboEncoding.Location = new System.Drawing.Point(96, 62);
            this.cboEncoding.Name = LicenseLock.DecodeBase64Unicode("YwBiAG8ARQBuAGMAbwBkAGkAbgBnAA==");
            this.cboEncoding.Size = new System.Drawing.Size(157, 20);
            this.cboEncoding.TabIndex = 12;
            //
            //lblEncoding
            //
            this.lblEncoding.AutoSize = true;
            this.lblEncoding.Location = new System.Drawing.Point(32, 69);
            this.lblEncoding.Name = LicenseLock.DecodeBase64Unicode("bABhAGIAZQBsADIA");
            this.lblEncoding.Size = new System.Drawing.Size(41, 12);
            this.lblEncoding.TabIndex = 11;
            this.lblEncoding.Text = LicenseLock.DecodeBase64Unicode("Fn8BeBr/");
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
            this.Name = LicenseLock.DecodeBase64Unicode("UQBSAEMAbwBkAGUARgBvAHIAbQA=");
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = LicenseLock.DecodeBase64Unicode("jE70fgF4H3UQYg==");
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
