/*
 * Reads saved settings to choose window or full-screen mode and colour depth, sets up DxLib, and
 * hands control to MainFrame.strun, then shuts DxLib down. Save slot 5 picks the mode directly,
 * except that a value of 0 asks with a Yes/No/Cancel dialog, and Cancel quits before any graphics
 * setup. Every DxLib setting is made before DxLib_Init.
 */
using DxLibDLL;
using System;
using System.Windows.Forms;

namespace syobon2
{
    class Start
    {
        /// <summary>
        /// Returns early, without running the game, when the dialog is cancelled or DxLib_Init
        /// fails.
        /// </summary>
        static void Main(string[] args)
        {
            int full_flag = 0;
            int colorbit = 16;
            int systemstart_out_log = 0;
            int windows_mode_flag = 1;


            Savedata sav = new Savedata();
            sav.quickload();

            int systemmode = 0;

            // Slot 5: 0 asks through the dialog, 1 means windowed, 2 means full screen, and other
            // values keep windowed mode.
            if (sav.savedata_box[5] == 0)
            {
                full_flag = 1;
            }

            if (sav.savedata_box[5] == 1)
            {
                full_flag = 0;
                systemmode = 0;

            }
            if (sav.savedata_box[5] == 2)
            {
                full_flag = 0;
                systemmode = 1;

            }


            // Slot 4 equal to 1 picks 32-bit colour; any other value keeps 16.
            if (sav.savedata_box[4] == 1)
            {
                colorbit = 32;
            }


            if (full_flag != 0)
            {

                systemmode = init_dialog();
            }

            // 2 means the dialog was cancelled.
            if (systemmode == 2)
            {
                return;
            }

            DX.SetGraphMode(640, 480, colorbit);

            // Windowed mode is requested only when full screen was not chosen.
            if (systemmode != 1)
            {
                DX.ChangeWindowMode(windows_mode_flag);

            }
            // archive_key returns only part of the key string; one more character is appended
            // before it is set.
            string change_text = archive_key();
            DX.SetOutApplicationLogValidFlag(systemstart_out_log);
            DX.SetWindowText("Eryi's Action ver1.02");
            DX.SetBasicBlendFlag(windows_mode_flag);
            DX.SetWindowSizeChangeEnableFlag(windows_mode_flag);
            change_text = change_text + "f";
            DX.SetDXArchiveKeyString(change_text);

            // DxLib_Init returns -1 on failure.
            if (DX.DxLib_Init() == -1)
            {
                return;
            }




            //描画先画面を裏にする
            DX.SetDrawScreen(DX.DX_SCREEN_BACK);

            MainFrame app = new MainFrame();
            app.strun();

            // Runs once strun returns, releasing DxLib after the game loop ends.
            DX.DxLib_End();
            return;


        }

        /// <summary>
        /// Yes gives 1 (full screen), No gives 0 (windowed) and Cancel gives 2 (quit). No is the
        /// default button.
        /// </summary>
        static int init_dialog()
        {
            int systemmode = 0;

            DialogResult dr =
                MessageBox.Show(
                    "Start in full screen?",
                    "Eryi's Action start check",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);

            if (dr == DialogResult.Yes)
            {
                systemmode = 1;
            }
            else if (dr == DialogResult.No)
            {
                systemmode = 0;
            }
            else if (dr == DialogResult.Cancel)
            {
                systemmode = 2;
            }



            return systemmode;

        }
        /// <summary>
        /// Starts from "t" and appends one character per byte from index 1 to the second-to-last,
        /// skipping the first and last bytes. Index 2 is lowered by 100 before it is appended.
        /// </summary>
        static string archive_key()
        {
            string change_text = "t";

            byte[] reti = { (byte)88, (byte)88, (byte)188, (byte)88, (byte)88, (byte)88, (byte)88, (byte)88, (byte)88, (byte)88, (byte)88 };

            for (int i = 1; i < reti.Length - 1; i++)
            {
                if (i == 2)
                {
                    reti[i] -= 100;
                }
                change_text += (char)reti[i];
            }

            return change_text;
        }

    }
}
