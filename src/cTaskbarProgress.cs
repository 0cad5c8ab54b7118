/*
 * Drives the progress bar on a window's taskbar button through the shell's COM taskbar object. The
 * static constructor creates and initializes that object once, and only on Windows NT 6.1 or
 * later. Elsewhere the property stays null, and both setters do nothing because of their
 * null-conditional calls. Callers pass the window handle with each call.
 */
using System;
using System.Runtime.InteropServices;

namespace HootRomChecker
{
    /// <summary>
    /// タスクバーの進捗表示クラス
    /// ※Windows 7以降のシェル(ITaskbarList3)を使う。Windowsのタスクバーが無い環境では何もしない
    /// </summary>
    public static class cTaskbarProgress
    {
        /// <summary>
        /// 進捗の状態(TBPFLAG)
        /// </summary>
        public enum TaskbarStates
        {
            /// <summary>
            /// Zero clears the bar, and the enum value is passed to the shell unchanged.
            /// </summary>
            NoProgress = 0,
        }

        /// <summary>
        /// シェルのITaskbarList3(メソッドの並びはCOMの定義順)
        /// </summary>
        [ComImport, Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface ITaskbarList3
        {
            // ITaskbarList
            [PreserveSig]
            void HrInit();
            /// <summary>
            /// COM calls these methods by slot position, so the declarations must keep this order,
            /// base interface methods first, even the ones never called here.
            /// </summary>
            [PreserveSig]
            void AddTab(IntPtr _hwnd);
            [PreserveSig]
            void DeleteTab(IntPtr _hwnd);
            [PreserveSig]
            void ActivateTab(IntPtr _hwnd);
            [PreserveSig]
            void SetActiveAlt(IntPtr _hwnd);
            // ITaskbarList2
            [PreserveSig]
            void MarkFullscreenWindow(IntPtr _hwnd, [MarshalAs(UnmanagedType.Bool)] bool _fullscreen);
            // ITaskbarList3
            [PreserveSig]
            void SetProgressValue(IntPtr _hwnd, ulong _completed, ulong _total);
            /// <summary>
            /// With PreserveSig and a void return, any HRESULT the shell returns is discarded
            /// instead of being raised as an exception.
            /// </summary>
            [PreserveSig]
            void SetProgressState(IntPtr _hwnd, TaskbarStates _state);
        }

        /// <summary>
        /// シェルのTaskbarListクラス
        /// </summary>
        [ComImport, Guid("56FDF344-FD6D-11d0-958A-006097C9A090"), ClassInterface(ClassInterfaceType.None)]
        private class TaskbarList
        {
        }

        /// <summary>
        /// タスクバー(Windows 7以降でのみ作成)
        /// </summary>
        private static ITaskbarList3 TaskbarList3 { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        static cTaskbarProgress()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1))
            {
                // Creating the coclass and casting it to the interface gives the taskbar object,
                // and HrInit runs before any progress call is made.
                TaskbarList3 = (ITaskbarList3)new TaskbarList();
                TaskbarList3.HrInit();
            }
        }

        /// <summary>
        /// 進捗の状態を設定
        /// </summary>
        /// <param name="_windowHandle"></param>
        /// <param name="_state"></param>
        public static void SetState(IntPtr _windowHandle, TaskbarStates _state)
        {
            TaskbarList3?.SetProgressState(_windowHandle, _state);
        }

        /// <summary>
        /// 進捗の値を設定
        /// </summary>
        /// <param name="_windowHandle"></param>
        /// <param name="_value"></param>
        /// <param name="_max"></param>
        public static void SetValue(IntPtr _windowHandle, int _value, int _max)
        {
            // Example: a _value of 30 with a _max of 120 fills a quarter of the bar.
            TaskbarList3?.SetProgressValue(_windowHandle, (ulong)_value, (ulong)_max);
        }
    }
}
