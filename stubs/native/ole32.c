/* Stand-in for the one call of Windows' ole32 that Mono makes for the program: CoCreateInstance,
 * when a COM class of TI Connect's is created. The stand-in library hands the call to the managed
 * creator that it registered first (TITRANSFERLib.ComStandIn). */

typedef int (*creator_fn)(const void *clsid, const void *iid, void **object);

static creator_fn creator;

void RegisterCreator(creator_fn fn)
{
	creator = fn;
}

/* REGDB_E_CLASSNOTREG when no creator is registered. */
int CoCreateInstance(const void *clsid, void *outer, unsigned int context, const void *iid, void **object)
{
	if (!creator)
		return (int)0x80040154;
	return creator(clsid, iid, object);
}
