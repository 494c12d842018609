/*
 * Renders text as a QR code bitmap of the requested size with ZXing, encoding the text as UTF-8
 * with a margin of 1.
 */
using System.Drawing;
using ZXing;
using ZXing.QrCode;

namespace DemoQrCode
{
    /// <summary>
    /// 二维码生成
    /// </summary>
    public class BarcodeHelper
    {
        /// <summary>
        /// 生成指定宽度和高度的二维码
        /// </summary>
        public static Bitmap Generate(string text, int width, int height)
        {
            BarcodeWriter writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.QR_CODE;
            QrCodeEncodingOptions options = new QrCodeEncodingOptions();
            options.CharacterSet = "UTF-8";
            options.Width = width;
            options.Height = height;
            options.Margin = 1;
            writer.Options = options;
            // The writer's bitmap is disposed after being copied, so the caller gets a separate
            // bitmap and is responsible for disposing it.
            using (Bitmap qrCode = writer.Write(text))
            {
                return new Bitmap(qrCode);  //转为32位图片，Mono 下 PictureBox 显示不出24位图片
            }
        }
    }
}
