namespace GarlaTix.MaterialDialogs.Icons
{
	// com.garlatix.materialdialogs.icons: no type of the package is bound; the namespace is imported by the binding's files.
}
