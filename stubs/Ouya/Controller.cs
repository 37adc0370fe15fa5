// Stand-in for the console's controller: an SDL virtual game controller in MonoGame's own SDL, pressed
// and released as keyboard keys go down and up, which MonoGame finds as GamePad 0 as it would a real pad.
using System;
using System.Runtime.InteropServices;

namespace Ouya
{
    public static class Controller
    {
        private const string Sdl = "libSDL2-2.0.so.0";
        private const uint InitJoystick = 0x200;
        private const uint InitGameController = 0x2000;
        private const int JoystickTypeGameController = 1;
        private const uint KeyDown = 0x300;
        private const uint KeyUp = 0x301;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int EventFilter(IntPtr userdata, IntPtr sdlEvent);

        [DllImport(Sdl)]
        private static extern int SDL_InitSubSystem(uint flags);
        [DllImport(Sdl)]
        private static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)]
        private static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)]
        private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Sdl)]
        private static extern void SDL_AddEventWatch(EventFilter filter, IntPtr userdata);

        private static IntPtr _joystick;
        private static readonly EventFilter _watch = Watch;

        public static void Attach()
        {
            SDL_InitSubSystem(InitJoystick | InitGameController);
            int index = SDL_JoystickAttachVirtual(JoystickTypeGameController, 0, 15, 0);
            if (index < 0)
                return;
            _joystick = SDL_JoystickOpen(index);
            SDL_AddEventWatch(_watch, IntPtr.Zero);
        }

        private static int Watch(IntPtr userdata, IntPtr sdlEvent)
        {
            uint type = (uint)Marshal.ReadInt32(sdlEvent);
            if (type == KeyDown || type == KeyUp)
            {
                int button = ButtonOf(Marshal.ReadInt32(sdlEvent, 20));
                if (button >= 0)
                    SDL_JoystickSetVirtualButton(_joystick, button, (byte)(type == KeyDown ? 1 : 0));
            }
            return 1;
        }

        // With 15 buttons SDL maps button i to controller button i
        private static int ButtonOf(int key)
        {
            switch (key)
            {
                case 'c': return 0;          // A
                case 'r': return 3;          // Y
                case 'p': return 6;          // Start
                case 0x40000052: return 11;  // Up
                case 0x40000051: return 12;  // Down
                case 0x40000050: return 13;  // Left
                case 0x4000004F: return 14;  // Right
                default: return -1;
            }
        }
    }
}
