/*
 * Enumerates the printer's machine-state and supply-health codes and holds process-wide static
 * flags, plus thin wrappers that put Win32-style names on .NET calls. The static fields are shared
 * by every form; the login dialog sets LoginSuccess to 1 on a correct password and logout sets it
 * back to 0. Blocks from malloc or @new live on the unmanaged heap and must be released once with
 * free or delete.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace TORVABEX
{
    // Machine states as the printer reports them in the device ID (two hex digits).
    public enum MachState
    {
        /// <summary>
        /// Only IDLE is given a value, and each later member is one more than the one before, so
        /// OUT_OF_MEDIA is 9 (0x09) and AIO_LANGUAGE_MENU is 54 (0x36). Inserting or reordering a
        /// member shifts every value after it.
        /// </summary>
        IDLE = 0,
        INIT,
        PRINTING,
        OFF,
        PRINTING_REPORTS,
        CANCEL,
        IO_STALL,
        DRY_TIME_WAIT,
        COVER_OPEN,
        OUT_OF_MEDIA,
        BANNER_EJECT_NEEDED,
        BANNER_MISMATCH,
        PHOTO_MISMATCH,
        DUPLEXER_MISMATCH,
        MEDIA_JAM,
        CARR_STALL,
        PAPER_STALL,
        PEN_FAILURE,
        SEVERE_ERROR,
        POWERING_DOWN,
        FP_TEST,
        DUPLEX_MISSING,
        FULL_OUTPUT_BIN,
        HALF_PRINTED,
        MANUAL_DUPLEX_BLOCK,
        SERVICE_STALL,
        OUT_OF_INK,
        PRINTING_PLOT,
        PUMP_STALL,
        IN_SLEEP,
        DUPLEX_MOTOR_RECEDE_STALL,
        REAR_TRAY_MISSING,
        PENS_NOT_LATCHED,
        PRINTING_JOB_BUNDLE,
        PRINTING_JOB,
        OUTPUT_TRAY,
        MANUAL_FEED_BLOCK,
        REAR_FEED_BLOCK,
        TRAY2_OOP,
        TRAY_LOCKED_ERROR,
        NGENUINE_INK_ERROR,
        PPC_RESUME,
        PRINTING_BORDERLESS_JOB,
        PRINTING_BORDERED_JOB,
        PEN_CLEANING,
        PEN_CHECKING,
        DUPLEXER_INVALID,
        PICK_STALL,
        MECH_ERROR,
        SUPPLY_FAILURE_ERROR,
        IDS_START_REQUIRED,
        IDS_STARTUP,
        IO_INSTALL,
        MEDIA_UPSIDE_DOWN,
        AIO_LANGUAGE_MENU
    }

    public enum CPenHealth { PH_HEALTH_OK = 0, PH_HEALTH_WARNING = 1, PH_HEALTH_INCORRECT = 2, PH_HEALTH_BAD = 3 }

    public enum CInkHealth { IH_HEALTH_OK = 0, IH_HEALTH_INVALID = 1, IH_HEALTH_INCORRECT = 2, IH_HEALTH_FAILED = 3 }

    public enum CPenType { ePt_HD_Missing = 0, ePt_FD_Missing = 1 }

    public enum CInkType { eIt_Missing = 0 }

    // Index into Form1.LangRes.
    public enum ELanguage { LANGUAGE_ENGLISH = 0, LANGUAGE_GERMAN = 1 }

    public static class Module1
    {
        public static int SelectedLanguage;
        public static int LoginSuccess;
        public static bool MSErrorSoundPlayed;
        public static bool USBDiconnectSoundPlayed;
        public static int SelectTabTimerHelper;
        public static int SelectTabTimerStart;
        public static int long_SeqLength;

        /// <summary>
        /// Environment.TickCount is signed and turns negative after about 24.9 days of uptime. The
        /// cast keeps the bits, so -1 becomes 4294967295, and unsigned differences between two
        /// readings stay correct across the wrap.
        /// </summary>
        public static uint GetTickCount()
        {
            return (uint)Environment.TickCount;
        }

        public static void Sleep(int Milliseconds)
        {
            Thread.Sleep(Milliseconds);
        }

        /// <summary>
        /// Meaningful only right after a P/Invoke call declared with SetLastError = true, because a
        /// later call may overwrite the stored code.
        /// </summary>
        public static int GetLastError()
        {
            return Marshal.GetLastWin32Error();
        }

        /// <summary>
        /// The block is not zeroed and the garbage collector does not track it.
        /// </summary>
        public static unsafe void* malloc(uint Size)
        {
            return (void*)Marshal.AllocHGlobal((int)Size);
        }

        public static unsafe void free(void* Memory)
        {
            Marshal.FreeHGlobal((IntPtr)Memory);
        }

        public static unsafe void* @new(uint Size)
        {
            return malloc(Size);
        }

        public static unsafe void delete(void* Memory)
        {
            free(Memory);
        }
    }
}
