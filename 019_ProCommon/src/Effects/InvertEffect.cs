/*
 * Wraps a pixel shader that inverts its input's colour and, optionally, its alpha. The public bool
 * properties are not sent to the shader directly. Their change callbacks copy 1.0 or 0.0 into
 * private float properties, which are bound to shader constant registers 0 and 1. The shader is
 * loaded once from the assembly's resources and shared by every instance.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Pro.Common.Effects
{
    public class InvertEffect : ShaderEffect
    {
        private static readonly PixelShader _shader = new()
        {
            UriSource = new Uri("pack://application:,,,/Pro.Common;component/Effects/Resources/InvertEffect.fx.ps")
        };

        /// <summary>
        /// Sampler register 0 receives the brush the effect is applied to.
        /// </summary>
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(InvertEffect), 0);

        /// <summary>
        /// Defaults to true, matching the 1.0f default of InvertRGBInternalProperty, so a new
        /// effect inverts colours.
        /// </summary>
        public static readonly DependencyProperty InvertRGBProperty = DependencyProperty.Register(nameof(InvertRGB), typeof(bool), typeof(InvertEffect),
            new FrameworkPropertyMetadata(true, InvertRgbPropertyChanged));

        /// <summary>
        /// Defaults to false, matching the 0.0f default of InvertTransparencyInternalProperty, so
        /// alpha is left alone unless asked.
        /// </summary>
        public static readonly DependencyProperty InvertTransparencyProperty = DependencyProperty.Register(nameof(InvertTransparency), typeof(bool), typeof(InvertEffect),
            new FrameworkPropertyMetadata(false, InverTransparencyPropertyChanged));

        private static readonly DependencyProperty InvertRGBInternalProperty = DependencyProperty.Register(nameof(InvertRGBInternal), typeof(float), typeof(InvertEffect),
            new FrameworkPropertyMetadata(1.0f, PixelShaderConstantCallback(0)));

        private static readonly DependencyProperty InvertTransparencyInternalProperty = DependencyProperty.Register(nameof(InvertTransparencyInternal), typeof(float), typeof(InvertEffect),
            new FrameworkPropertyMetadata(0.0f, PixelShaderConstantCallback(1)));

        public Brush Input
        {
            get => (Brush)GetValue(InputProperty);
            set => SetValue(InputProperty, value);
        }

        public bool InvertRGB
        {
            get => (bool)GetValue(InvertRGBProperty);
            set => SetValue(InvertRGBProperty, value);
        }

        public bool InvertTransparency
        {
            get => (bool)GetValue(InvertTransparencyProperty);
            set => SetValue(InvertTransparencyProperty, value);
        }

        private float InvertRGBInternal
        {
            get => (float)GetValue(InvertRGBInternalProperty);
            set => SetValue(InvertRGBInternalProperty, value);
        }

        private float InvertTransparencyInternal
        {
            get => (float)GetValue(InvertTransparencyInternalProperty);
            set => SetValue(InvertTransparencyInternalProperty, value);
        }

        static InvertEffect()
        {
            // Freezing makes the shared shader read-only, which lets one object serve every effect
            // instance.
            _shader.Freeze();
        }

        public InvertEffect()
        {
            PixelShader = _shader;

            // Change callbacks do not run for default values, so each shader input is pushed once
            // here; without this the shader would start without its constants set.
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(InvertRGBInternalProperty);
            UpdateShaderValue(InvertTransparencyInternalProperty);
        }

        /// <summary>
        /// Maps the bool onto the float the shader reads: true gives 1.0f, false gives 0.0f.
        /// </summary>
        private static void InverTransparencyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is InvertEffect effect)
            {
                effect.InvertTransparencyInternal = effect.InvertTransparency ? 1.0f : 0.0f;
            }
        }

        /// <summary>
        /// Same mapping for colour inversion, written through register 0.
        /// </summary>
        private static void InvertRgbPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is InvertEffect effect)
            {
                effect.InvertRGBInternal = effect.InvertRGB ? 1.0f : 0.0f;
            }
        }
    }
}
