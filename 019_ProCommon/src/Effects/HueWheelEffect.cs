using System;
using System.Windows;
using System.Windows.Media.Effects;

namespace Pro.Common.Effects
{
    /// <summary>
    /// Displays a color wheel, with saturated pixels generating all hue values
    /// while generating white around the center of the wheel.
    ///
    /// The brightness of each pixel is determined by the luminosity
    /// defined in the HSL color definition.
    ///
    /// The saturation of each pixel is calculated by determining
    /// the distance of any given pixel from the center of the wheel.
    /// The closer the pixel is to the center, the lower the saturation will be.
    /// </summary>
    /// <seealso cref="System.Windows.Media.Effects.ShaderEffect" />
    public class HueWheelEffect : ShaderEffect
    {
        /// <summary>
        /// A single frozen shader is shared by every HueWheelEffect instance.
        /// </summary>
        private static readonly PixelShader _shader;

        // Dependency property registration
        public static readonly DependencyProperty SaturationProperty = DependencyProperty.Register(
            nameof(Saturation),
            typeof(double),
            typeof(HueWheelEffect),
            new FrameworkPropertyMetadata(1D, PixelShaderConstantCallback(0)));

        /// <summary>
        /// Initializes static members of the <see cref="HueWheelEffect"/> class.
        /// When specifying where the location of the pixel shader is to be found an
        /// application pack URI is used in the general form of:
        /// pack://application:,,,/AssemblyShortName;component/ *path *
        /// </summary>
        static HueWheelEffect()
        {
            // A wrong pack URI or a missing resource fails the first time the type is used, inside
            // the static constructor, which makes the whole type unusable for the rest of the
            // process.
            _shader = new PixelShader { UriSource = new Uri("pack://application:,,,/Pro.Common;component/Effects/Resources/HueWheelEffect.fx.ps") };
            _shader.Freeze();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HueWheelEffect"/> class.
        /// </summary>
        public HueWheelEffect()
        {
            // The shared frozen shader is assigned before pushing the default Saturation, so the
            // initial value reaches the shader.
            PixelShader = _shader;

            // Update each DependencyProperty that's registered with a shader register.  This
            // is needed to ensure the shader gets sent the proper default values.
            UpdateShaderValue(SaturationProperty);
        }

        /// <summary>
        /// Gets or sets the color Saturation of the wheel.
        /// </summary>
        public double Saturation
        {
            get => (double)GetValue(SaturationProperty);
            set => SetValue(SaturationProperty, value);
        }
    }
}
