// Stand-in for the ThoughtWorks.QRCode library (not served by any registry here): the members of
// QRCodeEncoder that 007's QRCodeForm calls, handing the encoding and the drawing on to QRCoder.
// QRCoder picks the numeric or alphanumeric mode itself from the text; BYTE forces byte mode (UTF-8).
// Version 0 (the default) takes the smallest version that holds the text.
namespace ThoughtWorks.QRCode.Codec
{
    using System.Drawing;
    using QRCoder;

    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }

        public enum ERROR_CORRECTION { L, M, Q, H }

        public ENCODE_MODE QRCodeEncodeMode = ENCODE_MODE.BYTE;
        public ERROR_CORRECTION QRCodeErrorCorrect = ERROR_CORRECTION.M;
        /// <summary>Pixels per module.</summary>
        public int QRCodeScale = 4;
        public int QRCodeVersion = 0;

        public Image Encode(string content)
        {
            QRCodeGenerator.ECCLevel level = (QRCodeGenerator.ECCLevel)((int)QRCodeErrorCorrect + (int)QRCodeGenerator.ECCLevel.L);
            using (QRCodeGenerator generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content, level, QRCodeEncodeMode == ENCODE_MODE.BYTE, false,
                QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
            using (QRCoder.QRCode code = new QRCoder.QRCode(data))
            {
                return code.GetGraphic(QRCodeScale);
            }
        }
    }
}
