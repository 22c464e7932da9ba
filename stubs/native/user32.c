/* Stand-in for user32.dll's HideCaret: Mono's Windows Forms draws its own caret, which no native call can hide, so it
   reports that nothing was hidden (0). */
long HideCaret(void *hwnd) { return 0; }
