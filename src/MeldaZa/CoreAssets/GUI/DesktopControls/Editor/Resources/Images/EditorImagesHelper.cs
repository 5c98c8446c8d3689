/*
 * Exposes a fixed set of PNG files as WPF objects through static properties. Each property passes
 * a hard-coded file name, together with the two static Type fields, to one of three inherited
 * WpfResourcesHelper calls: GetSource yields an ImageSource, GetImage yields an Image control and
 * GetResourceUrl yields a Uri. The three groups list the same file names in the same order, so one
 * file can be reached as a bitmap source, as a ready element or as an address. Every property is
 * expression-bodied, so the helper call runs again on each read; any caching, and what happens
 * when a file is absent, is decided by the base class. Nothing has to be called first, because
 * static initialization sets both Type fields before any property body can run.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using MeldaZa.CoreAssets.GUI.SharedResources;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor.Resources.Images
{
    /// <summary>
    /// GetSource, GetImage and GetResourceUrl come from the base class and are called here without
    /// qualification. Sealed, so no subclass can add entries; all added members are static, and
    /// there are 39 per group, 117 in all.
    /// </summary>
    public sealed class EditorImagesHelper : WpfResourcesHelper
    {
        #region Static Fields

        /// <summary>
        /// Passed as the second argument of every helper call in all three groups, so changing this
        /// one type changes the input of all 117 lookups at once. A static readonly field is
        /// assigned a single time, when the type is initialized.
        /// </summary>
        private static readonly Type RootType = typeof( EyeshotEditor );
        /// <summary>
        /// Passed as the first argument of every call. It uses typeof of this class, not GetType(),
        /// because every property is static and has no instance to ask.
        /// </summary>
        private static readonly Type OwnerType = typeof( EditorImagesHelper );

        #endregion

        #region Properties

        /// <summary>
        /// ImageSource group. Property names use an uppercase X while the strings use a lowercase
        /// x, matching the files as named. A property can be renamed freely, but renaming a file
        /// means editing its string in all three groups; for example, Cube_24x24.png is named by
        /// Cube_24X24, Cube_24X24_Image and Cube_24X24_Uri.
        /// </summary>
        public static ImageSource Cube_24X24 => GetSource ( OwnerType, RootType, @"Cube_24x24.png" );

        public static ImageSource Cube_32X32 => GetSource ( OwnerType, RootType, @"Cube_32x32.png" );

        /// <summary>
        /// Pushed entries pair with a plain entry of the same icon and size, e.g. Cube_24X24 with
        /// Cube_Pushed_24X24. Each icon that has a plain image at a size also has a pushed one at
        /// that size, in every group.
        /// </summary>
        public static ImageSource Cube_Pushed_24X24 => GetSource ( OwnerType, RootType, @"Cube_Pushed_24x24.png" );

        public static ImageSource Cube_Pushed_32X32 => GetSource ( OwnerType, RootType, @"Cube_Pushed_32x32.png" );

        /// <summary>
        /// The only 16 by 16 entry, and the only one whose property and file name both end in _1.
        /// Unlike every other icon here, it has no pushed counterpart and no second size.
        /// </summary>
        public static ImageSource Delete_16X16_1 => GetSource ( OwnerType, RootType, @"Delete_16x16_1.png" );

        public static ImageSource Pan_24X24 => GetSource ( OwnerType, RootType, @"Pan_24x24.png" );

        public static ImageSource Pan_32X32 => GetSource ( OwnerType, RootType, @"Pan_32x32.png" );

        public static ImageSource Pan_Pushed_24X24 => GetSource ( OwnerType, RootType, @"Pan_Pushed_24x24.png" );

        public static ImageSource Pan_Pushed_32X32 => GetSource ( OwnerType, RootType, @"Pan_Pushed_32x32.png" );

        public static ImageSource Rotate3D_24X24 => GetSource ( OwnerType, RootType, @"Rotate3D_24x24.png" );

        public static ImageSource Rotate3D_32X32 => GetSource ( OwnerType, RootType, @"Rotate3D_32x32.png" );

        public static ImageSource Rotate3D_Pushed_24X24 => GetSource ( OwnerType, RootType, @"Rotate3D_Pushed_24x24.png" );

        public static ImageSource Rotate3D_Pushed_32X32 => GetSource ( OwnerType, RootType, @"Rotate3D_Pushed_32x32.png" );

        /// <summary>
        /// View3D, View3DAxis and ViewHome exist only at 24 by 24, plain and pushed. A caller that
        /// needs these at 32 by 32 has no property to use, so adding one means adding the file and
        /// three properties.
        /// </summary>
        public static ImageSource View3D_24X24 => GetSource ( OwnerType, RootType, @"View3D_24x24.png" );

        public static ImageSource View3D_Pushed_24X24 => GetSource ( OwnerType, RootType, @"View3D_Pushed_24x24.png" );

        public static ImageSource View3DAxis_24X24 => GetSource ( OwnerType, RootType, @"View3DAxis_24x24.png" );

        public static ImageSource View3DAxis_Pushed_24X24 => GetSource ( OwnerType, RootType, @"View3DAxis_Pushed_24x24.png" );

        public static ImageSource ViewHome_24X24 => GetSource ( OwnerType, RootType, @"ViewHome_24x24.png" );

        public static ImageSource ViewHome_Pushed_24X24 => GetSource ( OwnerType, RootType, @"ViewHome_Pushed_24x24.png" );

        public static ImageSource ZoomIn_24X24 => GetSource ( OwnerType, RootType, @"ZoomIn_24x24.png" );

        public static ImageSource ZoomIn_32X32 => GetSource ( OwnerType, RootType, @"ZoomIn_32x32.png" );

        public static ImageSource ZoomIn_Pushed_24X24 => GetSource ( OwnerType, RootType, @"ZoomIn_Pushed_24x24.png" );

        public static ImageSource ZoomIn_Pushed_32X32 => GetSource ( OwnerType, RootType, @"ZoomIn_Pushed_32x32.png" );

        public static ImageSource ZoomOut_24X24 => GetSource ( OwnerType, RootType, @"ZoomOut_24x24.png" );

        public static ImageSource ZoomOut_32X32 => GetSource ( OwnerType, RootType, @"ZoomOut_32x32.png" );

        public static ImageSource ZoomOut_Pushed_24X24 => GetSource ( OwnerType, RootType, @"ZoomOut_Pushed_24x24.png" );

        public static ImageSource ZoomOut_Pushed_32X32 => GetSource ( OwnerType, RootType, @"ZoomOut_Pushed_32x32.png" );

        public static ImageSource ZoomToModel_24X24 => GetSource ( OwnerType, RootType, @"ZoomToModel_24x24.png" );

        public static ImageSource ZoomToModel_32X32 => GetSource ( OwnerType, RootType, @"ZoomToModel_32x32.png" );

        public static ImageSource ZoomToModel_Pushed_24X24 => GetSource ( OwnerType, RootType, @"ZoomToModel_Pushed_24x24.png" );

        public static ImageSource ZoomToModel_Pushed_32X32 => GetSource ( OwnerType, RootType, @"ZoomToModel_Pushed_32x32.png" );

        public static ImageSource ZoomToWindow_24X24 => GetSource ( OwnerType, RootType, @"ZoomToWindow_24x24.png" );

        public static ImageSource ZoomToWindow_32X32 => GetSource ( OwnerType, RootType, @"ZoomToWindow_32x32.png" );

        public static ImageSource ZoomToWindow_Pushed_24X24 => GetSource ( OwnerType, RootType, @"ZoomToWindow_Pushed_24x24.png" );

        public static ImageSource ZoomToWindow_Pushed_32X32 => GetSource ( OwnerType, RootType, @"ZoomToWindow_Pushed_32x32.png" );

        public static ImageSource ZoomToWorkspace_24X24 => GetSource ( OwnerType, RootType, @"ZoomToWorkspace_24x24.png" );

        public static ImageSource ZoomToWorkspace_32X32 => GetSource ( OwnerType, RootType, @"ZoomToWorkspace_32x32.png" );

        public static ImageSource ZoomToWorkspace_Pushed_24X24 => GetSource ( OwnerType, RootType, @"ZoomToWorkspace_Pushed_24x24.png" );

        public static ImageSource ZoomToWorkspace_Pushed_32X32 => GetSource ( OwnerType, RootType, @"ZoomToWorkspace_Pushed_32x32.png" );

        /// <summary>
        /// Image group: the same file names, read through GetImage into a
        /// System.Windows.Controls.Image element. Since the getter calls the helper on each read,
        /// whether two reads give the same element depends on GetImage. A WPF element can have only
        /// one parent, so if one returned element were placed in two containers at once, the second
        /// placement would throw.
        /// </summary>
        public static Image Cube_24X24_Image => GetImage ( OwnerType, RootType, @"Cube_24x24.png" );

        public static Image Cube_32X32_Image => GetImage ( OwnerType, RootType, @"Cube_32x32.png" );

        public static Image Cube_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"Cube_Pushed_24x24.png" );

        public static Image Cube_Pushed_32X32_Image => GetImage ( OwnerType, RootType, @"Cube_Pushed_32x32.png" );

        /// <summary>
        /// Same file string as Delete_16X16_1 above, so both properties always show the same 16 by
        /// 16 picture, in either form.
        /// </summary>
        public static Image Delete_16X16_1_Image => GetImage ( OwnerType, RootType, @"Delete_16x16_1.png" );

        public static Image Pan_24X24_Image => GetImage ( OwnerType, RootType, @"Pan_24x24.png" );

        public static Image Pan_32X32_Image => GetImage ( OwnerType, RootType, @"Pan_32x32.png" );

        public static Image Pan_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"Pan_Pushed_24x24.png" );

        public static Image Pan_Pushed_32X32_Image => GetImage ( OwnerType, RootType, @"Pan_Pushed_32x32.png" );

        public static Image Rotate3D_24X24_Image => GetImage ( OwnerType, RootType, @"Rotate3D_24x24.png" );

        public static Image Rotate3D_32X32_Image => GetImage ( OwnerType, RootType, @"Rotate3D_32x32.png" );

        public static Image Rotate3D_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"Rotate3D_Pushed_24x24.png" );

        public static Image Rotate3D_Pushed_32X32_Image => GetImage ( OwnerType, RootType, @"Rotate3D_Pushed_32x32.png" );

        public static Image View3D_24X24_Image => GetImage ( OwnerType, RootType, @"View3D_24x24.png" );

        public static Image View3D_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"View3D_Pushed_24x24.png" );

        public static Image View3DAxis_24X24_Image => GetImage ( OwnerType, RootType, @"View3DAxis_24x24.png" );

        public static Image View3DAxis_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"View3DAxis_Pushed_24x24.png" );

        public static Image ViewHome_24X24_Image => GetImage ( OwnerType, RootType, @"ViewHome_24x24.png" );

        public static Image ViewHome_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"ViewHome_Pushed_24x24.png" );

        public static Image ZoomIn_24X24_Image => GetImage ( OwnerType, RootType, @"ZoomIn_24x24.png" );

        public static Image ZoomIn_32X32_Image => GetImage ( OwnerType, RootType, @"ZoomIn_32x32.png" );

        public static Image ZoomIn_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"ZoomIn_Pushed_24x24.png" );

        public static Image ZoomIn_Pushed_32X32_Image => GetImage ( OwnerType, RootType, @"ZoomIn_Pushed_32x32.png" );

        public static Image ZoomOut_24X24_Image => GetImage ( OwnerType, RootType, @"ZoomOut_24x24.png" );

        public static Image ZoomOut_32X32_Image => GetImage ( OwnerType, RootType, @"ZoomOut_32x32.png" );

        public static Image ZoomOut_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"ZoomOut_Pushed_24x24.png" );

        public static Image ZoomOut_Pushed_32X32_Image => GetImage ( OwnerType, RootType, @"ZoomOut_Pushed_32x32.png" );

        public static Image ZoomToModel_24X24_Image => GetImage ( OwnerType, RootType, @"ZoomToModel_24x24.png" );

        public static Image ZoomToModel_32X32_Image => GetImage ( OwnerType, RootType, @"ZoomToModel_32x32.png" );

        public static Image ZoomToModel_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"ZoomToModel_Pushed_24x24.png" );

        public static Image ZoomToModel_Pushed_32X32_Image => GetImage ( OwnerType, RootType, @"ZoomToModel_Pushed_32x32.png" );

        public static Image ZoomToWindow_24X24_Image => GetImage ( OwnerType, RootType, @"ZoomToWindow_24x24.png" );

        public static Image ZoomToWindow_32X32_Image => GetImage ( OwnerType, RootType, @"ZoomToWindow_32x32.png" );

        public static Image ZoomToWindow_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"ZoomToWindow_Pushed_24x24.png" );

        public static Image ZoomToWindow_Pushed_32X32_Image => GetImage ( OwnerType, RootType, @"ZoomToWindow_Pushed_32x32.png" );

        public static Image ZoomToWorkspace_24X24_Image => GetImage ( OwnerType, RootType, @"ZoomToWorkspace_24x24.png" );

        public static Image ZoomToWorkspace_32X32_Image => GetImage ( OwnerType, RootType, @"ZoomToWorkspace_32x32.png" );

        public static Image ZoomToWorkspace_Pushed_24X24_Image => GetImage ( OwnerType, RootType, @"ZoomToWorkspace_Pushed_24x24.png" );

        public static Image ZoomToWorkspace_Pushed_32X32_Image => GetImage ( OwnerType, RootType, @"ZoomToWorkspace_Pushed_32x32.png" );

        /// <summary>
        /// Uri group: GetResourceUrl returns the location of the same file rather than decoded
        /// content. This serves callers that need an address to resolve later, instead of an
        /// ImageSource or an Image already built.
        /// </summary>
        public static Uri Cube_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"Cube_24x24.png" );

        public static Uri Cube_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"Cube_32x32.png" );

        public static Uri Cube_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"Cube_Pushed_24x24.png" );

        public static Uri Cube_Pushed_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"Cube_Pushed_32x32.png" );

        /// <summary>
        /// The Uri form of the 16 by 16 file. A caller setting its own size on an element should
        /// not assume this file matches the 24 or 32 pixel icons around it.
        /// </summary>
        public static Uri Delete_16X16_1_Uri => GetResourceUrl ( OwnerType, RootType, @"Delete_16x16_1.png" );

        public static Uri Pan_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"Pan_24x24.png" );

        public static Uri Pan_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"Pan_32x32.png" );

        public static Uri Pan_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"Pan_Pushed_24x24.png" );

        public static Uri Pan_Pushed_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"Pan_Pushed_32x32.png" );

        public static Uri Rotate3D_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"Rotate3D_24x24.png" );

        public static Uri Rotate3D_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"Rotate3D_32x32.png" );

        public static Uri Rotate3D_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"Rotate3D_Pushed_24x24.png" );

        public static Uri Rotate3D_Pushed_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"Rotate3D_Pushed_32x32.png" );

        public static Uri View3D_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"View3D_24x24.png" );

        public static Uri View3D_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"View3D_Pushed_24x24.png" );

        public static Uri View3DAxis_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"View3DAxis_24x24.png" );

        public static Uri View3DAxis_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"View3DAxis_Pushed_24x24.png" );

        public static Uri ViewHome_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ViewHome_24x24.png" );

        public static Uri ViewHome_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ViewHome_Pushed_24x24.png" );

        public static Uri ZoomIn_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomIn_24x24.png" );

        public static Uri ZoomIn_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomIn_32x32.png" );

        public static Uri ZoomIn_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomIn_Pushed_24x24.png" );

        public static Uri ZoomIn_Pushed_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomIn_Pushed_32x32.png" );

        public static Uri ZoomOut_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomOut_24x24.png" );

        public static Uri ZoomOut_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomOut_32x32.png" );

        public static Uri ZoomOut_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomOut_Pushed_24x24.png" );

        public static Uri ZoomOut_Pushed_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomOut_Pushed_32x32.png" );

        public static Uri ZoomToModel_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToModel_24x24.png" );

        public static Uri ZoomToModel_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToModel_32x32.png" );

        public static Uri ZoomToModel_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToModel_Pushed_24x24.png" );

        public static Uri ZoomToModel_Pushed_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToModel_Pushed_32x32.png" );

        public static Uri ZoomToWindow_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToWindow_24x24.png" );

        public static Uri ZoomToWindow_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToWindow_32x32.png" );

        public static Uri ZoomToWindow_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToWindow_Pushed_24x24.png" );

        public static Uri ZoomToWindow_Pushed_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToWindow_Pushed_32x32.png" );

        public static Uri ZoomToWorkspace_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToWorkspace_24x24.png" );

        public static Uri ZoomToWorkspace_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToWorkspace_32x32.png" );

        public static Uri ZoomToWorkspace_Pushed_24X24_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToWorkspace_Pushed_24x24.png" );

        /// <summary>
        /// Last entry of the Uri group. Each new icon needs one property in each of the three
        /// groups, with identical file strings, or the groups stop listing the same files in the
        /// same order.
        /// </summary>
        public static Uri ZoomToWorkspace_Pushed_32X32_Uri => GetResourceUrl ( OwnerType, RootType, @"ZoomToWorkspace_Pushed_32x32.png" );

        #endregion

        #region Construction

        /// <summary>
        /// Public parameterless constructor with an empty body. No instance field exists and every
        /// property is static, so an instance carries no state, and reading a property neither
        /// needs nor uses one.
        /// </summary>
        public EditorImagesHelper ( )
        {
        }

        #endregion
    }
}
