/* Stand-in for the Windows font registration call in gdi32 (AddFontMemResourceEx), which Mono's
   gdi32 mapping lacks. It registers nothing and returns 0, as the call does when it fails. */
void *AddFontMemResourceEx(void *font_data, unsigned int size, void *reserved, unsigned int *font_count)
{
	return 0;
}
