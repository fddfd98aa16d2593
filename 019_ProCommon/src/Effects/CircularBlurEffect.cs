using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Pro.Common.Mathematics;

namespace Pro.Common.Effects
{
    /// <summary>
    /// Implements a circular blur alike ghosting/trailing effect.
    /// Blurred pixel colors do not 'bleed' into their surrounding
    /// area, ensuring that the shape borders stay sharp.
    /// </summary>
    /// <seealso cref="System.Windows.Media.Effects.ShaderEffect" />
    public class CircularBlurEffect : ShaderEffect
    {
        private const string PixelShaderFile = "pack://application:,,,/Pro.Common;component/Effects/Resources/CircularBlurEffect.fx.ps";
        private static readonly PixelShader _shader;

        // Dependency property registration
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(CircularBlurEffect), 0);
        /// <summary>
        /// Center is never sent to the shader directly. Its change handler copies it into
        /// CenterInternal, the property tied to shader register 0.
        /// </summary>
        private static readonly DependencyProperty CenterProperty = DependencyProperty.Register(nameof(Center), typeof(Vector2<double>), typeof(CircularBlurEffect),
            new FrameworkPropertyMetadata(Vector2<double>.Zero, (d, e) =>
            {
                if (d is CircularBlurEffect effect)
                {
                    effect.CenterInternal = (Point)effect.Center;
                    effect.UpdateEffect();
                }
            }));
        /// <summary>
        /// Register 0 takes the blur center as a Point, converted from the public Vector2 Center.
        /// </summary>
        private static readonly DependencyProperty CenterInternalProperty = DependencyProperty.Register(nameof(CenterInternal), typeof(Point), typeof(CircularBlurEffect),
            new FrameworkPropertyMetadata(new Point(0, 0), PixelShaderConstantCallback(0)));

        /// <summary>
        /// The public double radius is narrowed to float in RadiusInternal, which feeds register 1.
        /// </summary>
        private static readonly DependencyProperty RadiusProperty = DependencyProperty.Register(nameof(Radius), typeof(double), typeof(CircularBlurEffect),
            new FrameworkPropertyMetadata(0d, (d, e) =>
            {
                if (d is CircularBlurEffect effect)
                {
                    effect.RadiusInternal = (float)effect.Radius;
                    effect.UpdateEffect();
                }
            }));

        /// <summary>
        /// When Target changes, only InputSize is recalculated. Because the new RenderSize is read
        /// only here and when Center or Radius changes, a later resize of the target leaves
        /// InputSize stale until one of these properties is set again.
        /// </summary>
        private static readonly DependencyProperty TargetProperty = DependencyProperty.Register(nameof(Target), typeof(FrameworkElement), typeof(CircularBlurEffect),
            new FrameworkPropertyMetadata(null, (d, e) =>
            {
                if (d is CircularBlurEffect effect)
                {
                    effect.UpdateEffect();
                }
            }));
        private static readonly DependencyProperty RadiusInternalProperty = DependencyProperty.Register(nameof(RadiusInternal), typeof(float), typeof(CircularBlurEffect),
            new FrameworkPropertyMetadata(0f, PixelShaderConstantCallback(1)));

        /// <summary>
        /// Register 2 takes the target's render size, which the shader needs alongside the center
        /// and radius.
        /// </summary>
        private static readonly DependencyProperty InputSizeProperty = DependencyProperty.Register(nameof(InputSize), typeof(Point), typeof(CircularBlurEffect),
            new FrameworkPropertyMetadata(new Point(0, 0), PixelShaderConstantCallback(2)));

        /// <summary>
        /// Initializes static members of the <see cref="CircularBlurEffect"/> class.
        /// When specifying where the location of the pixel shader is to be found an
        /// application pack URI is used in the general form of:
        /// pack://application:,,,/AssemblyShortName;component/ *path *
        /// </summary>
        static CircularBlurEffect()
        {
            // The shader is loaded once per process and frozen, so every instance can share it and
            // it can be used across threads.
            _shader = new PixelShader { UriSource = new Uri(PixelShaderFile) };
            _shader.Freeze();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CircularBlurEffect"/> class.
        /// </summary>
        public CircularBlurEffect()
        {
            PixelShader = _shader;

            // Update each DependencyProperty that's registered with a shader register.  
            // This is needed to ensure the shader gets sent the proper default values.
            UpdateShaderValue(InputProperty);
            // Without these calls the registers would keep stale values until each property was
            // first changed.
            UpdateShaderValue(CenterInternalProperty);
            UpdateShaderValue(RadiusInternalProperty);
            UpdateShaderValue(InputSizeProperty);
        }

        /// <summary>
        /// Gets or sets the input brush of the effect.
        /// </summary>
        /// <value>
        /// The input.
        /// </value>
        public Brush Input
        {
            get => (Brush)GetValue(InputProperty);
            set => SetValue(InputProperty, value);
        }

        /// <summary>
        /// Gets or sets the center of the blur effect.
        /// </summary>
        /// <value>The center of the blur effect.</value>
        public Vector2<double> Center
        {
            get => (Vector2<double>)GetValue(CenterProperty);
            set => SetValue(CenterProperty, value);
        }

        private Point CenterInternal
        {
            get => (Point)GetValue(CenterInternalProperty);
            set => SetValue(CenterInternalProperty, value);
        }

        /// <summary>
        /// Gets or sets the radius of the blur effect.
        /// </summary>
        /// <value>The radius of the blur effect.</value>
        public double Radius
        {
            get => (double)GetValue(RadiusProperty);
            set => SetValue(RadiusProperty, value);
        }

        private float RadiusInternal
        {
            get => (float)GetValue(RadiusInternalProperty);
            set => SetValue(RadiusInternalProperty, value);
        }

        /// <summary>
        /// Gets or sets the target that is being rendered when using the effect.
        /// </summary>
        /// <value>The target.</value>
        public FrameworkElement? Target
        {
            get => (FrameworkElement?)GetValue(TargetProperty);
            set => SetValue(TargetProperty, value);
        }

        private Point InputSize
        {
            get => (Point)GetValue(InputSizeProperty);
            set => SetValue(InputSizeProperty, value);
        }

        private void UpdateEffect()
        {
            FrameworkElement? target = Target;

            if (target == null)
            {
                // Without a target the size falls back to (0, 0) rather than keeping the previous
                // value.
                InputSize = (Point)Vector2<double>.Zero;
                return;
            }

            // RenderSize is 0 by 0 until the target has been laid out.
            InputSize = (Point)(Vector2<double>)target.RenderSize;
        }
    }
}
