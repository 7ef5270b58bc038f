/* Stand-in for the maker's native licence library WxEtsEula.dll, which can't be had here.
   It never reports an accepted licence. */
int ETSWasEulaAccepted(void)
{
    return 0;
}
