/* Stand-in for Windows' user32.dll ToAscii, which Mono lacks: a US keyboard layout; Mono reaches it through the dllmap in CalriZa.exe.config. */
#include <stdint.h>

#define VK_SHIFT    0x10
#define VK_CONTROL  0x11
#define VK_CAPITAL  0x14

/* Unshifted and shifted characters of the US punctuation keys (VK_OEM_*). */
static int oem_char(unsigned int vk, int shift)
{
    switch (vk) {
    case 0xBA: return shift ? ':' : ';';
    case 0xBB: return shift ? '+' : '=';
    case 0xBC: return shift ? '<' : ',';
    case 0xBD: return shift ? '_' : '-';
    case 0xBE: return shift ? '>' : '.';
    case 0xBF: return shift ? '?' : '/';
    case 0xC0: return shift ? '~' : '`';
    case 0xDB: return shift ? '{' : '[';
    case 0xDC: return shift ? '|' : '\\';
    case 0xDD: return shift ? '}' : ']';
    case 0xDE: return shift ? '"' : '\'';
    case 0xE2: return shift ? '|' : '\\';
    }
    return 0;
}

/* The character a virtual key gives with the keyboard state, or 0 when it gives none. */
static int key_char(unsigned int vk, const uint8_t *state)
{
    int shift = (state[VK_SHIFT] & 0x80) != 0;
    int ctrl  = (state[VK_CONTROL] & 0x80) != 0;
    int caps  = (state[VK_CAPITAL] & 0x01) != 0;

    if (vk >= 'A' && vk <= 'Z') {
        if (ctrl) return vk - 'A' + 1;                          /* Ctrl+A is 0x01 ... Ctrl+Z is 0x1A */
        return (shift != caps) ? (int)vk : (int)vk + ('a' - 'A');
    }
    switch (vk) {
    case 0x08: return ctrl ? 0x7F : 0x08;                       /* Backspace */
    case 0x0D: return ctrl ? '\n' : '\r';                       /* Return */
    case 0x1B: return 0x1B;                                     /* Escape */
    case 0x20: return ' ';                                      /* Space */
    case 0x03: return 0x03;                                     /* Cancel (Ctrl+Break) */
    }
    if (ctrl) {
        switch (vk) {
        case 0xDB: return 0x1B;                                 /* Ctrl+[ */
        case 0xDC: case 0xE2: return 0x1C;                      /* Ctrl+\ */
        case 0xDD: return 0x1D;                                 /* Ctrl+] */
        }
        return 0;
    }
    if (vk == 0x09) return '\t';                                /* Tab */
    if (vk >= '0' && vk <= '9') return shift ? ")!@#$%^&*("[vk - '0'] : (int)vk;
    if (vk >= 0x60 && vk <= 0x69) return '0' + (vk - 0x60);     /* number pad digits */
    switch (vk) {
    case 0x6A: return '*';
    case 0x6B: return '+';
    case 0x6D: return '-';
    case 0x6E: return '.';
    case 0x6F: return '/';
    }
    return oem_char(vk, shift);
}

/* Writes the character into lpChar (a WORD, as user32 does) and returns 1, or returns 0 when the
   key gives no character. This layout has no dead keys, so -1 and 2 never come back. */
int ToAscii(unsigned int uVirtKey, unsigned int uScanCode, const uint8_t *lpKeyState, uint16_t *lpChar, unsigned int uFlags)
{
    int ch = key_char(uVirtKey & 0xFF, lpKeyState);
    (void)uScanCode;
    (void)uFlags;
    if (ch == 0) return 0;
    lpChar[0] = (uint16_t)ch;
    return 1;
}
