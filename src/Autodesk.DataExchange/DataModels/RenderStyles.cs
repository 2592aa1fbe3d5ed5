using Autodesk.DataExchange.Interface;
using Autodesk.DataExchange.SchemaObjects;
using Autodesk.DataExchange.SchemaObjects.Assets;
using Autodesk.DataExchange.SchemaObjects.Components;
using Autodesk.DataExchange.Utilities;
using System;

namespace Autodesk.DataExchange.DataModels
{
	/// <summary>
	/// Defines a RenderStyle to set the render properties for an element geometry.
	/// </summary>
	public class RenderStyle : IRenderStyle
	{
		private HashUtilities hashUtilities;
		private string id;

		/// <summary>
		/// Constructor for the RenderStyle class.
		/// </summary>
		[Obsolete("The default constructor has been marked as obsolete. Please use an alternative constructor that requires parameters to initialize instances of this class.All property setters are also deprecated.")]  
		public RenderStyle()
		{
			// This path leaves id unset; the Name setter generates it on the first assignment.
			this.hashUtilities = new HashUtilities();
			this.RenderStyleAsset = new SchemaObjects.Assets.RenderStyleAsset
			{
				ObjectInfo = new Component(),
				DiffuseColor = new ColorRGBA(),
				Transparency = new RenderStyleProperty()
			};
			// Goes through the RGBA setter, which copies the default alpha of 255 into
			// DiffuseColor.
			this.RGBA = new RGBA();
		}

		/// <summary>
		/// Constructor for the RenderStyle class.
		/// </summary>
		/// <param name="name">The name assigned to the render style.</param>
		/// <param name="colors">RGBA values of the render style color.</param>
		/// <param name="transparency">The transparency of the render style color as a double(0-1).</param>
		public RenderStyle(string name, RGBA colors, double transparency)
		{
			if (colors == null)
				throw new ArgumentNullException(nameof(colors));

			// Both ends are inclusive, so 0 and 1 are accepted.
			if (transparency < 0 || transparency > 1)
				throw new ArgumentOutOfRangeException(nameof(transparency), "Value should be in the range of 0-1");

			this.RenderStyleAsset = new SchemaObjects.Assets.RenderStyleAsset
			{
				ObjectInfo = new Component(){Name = name ?? string.Empty},
				DiffuseColor = new ColorRGBA(){Red = colors.Red, Green = colors.Green, Blue = colors.Blue, Alpha = colors.Alpha},
				Transparency = new RenderStyleProperty() {Value = transparency},
			};
			// The asset must be filled before GenerateId runs, because the hash reads Name, RGBA
			// and Transparency back from it.
			this.hashUtilities = new HashUtilities();
			id = GenerateId();
			// Keeps the asset's ID in step with the id field.
			RenderStyleAsset.SetId(id);
		}

		/// <summary>
		/// The Id of the render style.
		/// </summary>
		public string Id
		{
			get
			{
				return id;
			}
			private set
			{
				id = value;
				RenderStyleAsset.SetId(id);
			}
		}

		/// <summary>
		/// The name assigned to the render style
		/// </summary>
		public string Name
		{
			get
			{
				return RenderStyleAsset.ObjectInfo.Name;
			}
			set
			{
				RenderStyleAsset.ObjectInfo.Name = value;
				// Only the first assignment creates an id. Later changes to name, color or
				// transparency leave it unchanged.
				if (string.IsNullOrEmpty(id))
				{ 
					id = GenerateId();
				}
			}
		}

		/// <summary>
		/// The RGBA values of the render style color.
		/// </summary>
		public RGBA RGBA {
			get
			{
				// Returns a new copy on each read, so changing its fields does not alter the
				// style; assign a whole RGBA instead.
				return new RGBA(RenderStyleAsset.DiffuseColor.Red, RenderStyleAsset.DiffuseColor.Green, RenderStyleAsset.DiffuseColor.Blue, RenderStyleAsset.DiffuseColor.Alpha);
			}
			set
			{
				// A null value throws NullReferenceException. Channels are copied without the
				// 0-255 check the RGBA constructor applies.
				RenderStyleAsset.DiffuseColor.Green = value.Green;
				RenderStyleAsset.DiffuseColor.Alpha = value.Alpha;
				RenderStyleAsset.DiffuseColor.Blue = value.Blue;
				RenderStyleAsset.DiffuseColor.Red = value.Red;
			}
		}

		/// <summary>
		/// The transparency of the render style color as a double (0-1).
		/// </summary>
		public double Transparency
		{
			get
			{
				return RenderStyleAsset.Transparency.Value;
			}
			set
			{
				RenderStyleAsset.Transparency.Value = value;
			}
		}

		internal void SetId(string id)
		{
			this.id = id;
			RenderStyleAsset.SetId(id);
		}

		internal RenderStyleAsset RenderStyleAsset { get; private set; }

		private string GenerateId()
		{
			// The ID is the hash of the concatenated text. For example, "Wood", 255, 0, 0, 255 and
			// 0.5 give "Wood255002550.5"; the double is formatted with the current culture.
			return hashUtilities.GetHash(Name + this.RGBA.Red + this.RGBA.Green + this.RGBA.Blue + this.RGBA.Alpha + Transparency);
		}
	}
	/// <summary>
	/// Defines the RGBA values of a render style color.
	/// </summary>
	public class RGBA 
	{
		/// <summary>
		/// The red value of the RGBA. This is an integer between 0 and 255.
		/// </summary>
		public ushort Red { get; set; }
		
		/// <summary>
		/// The blue value of the RGBA. This is an integer between 0 and 255.
		/// </summary>
		public ushort Blue { get; set; }
		
		/// <summary>
		/// The green value of the RGBA. This is an integer between 0 and 255.
		/// </summary>
		public ushort Green { get; set; }
		
		/// <summary>
		/// The alpha value of the RGBA. This is an integer between 0 and 255.
		/// </summary>
		public ushort Alpha { get; set; } = 255;

		/// <summary>
		/// Constructor for the RGBA class.
		/// </summary>
		[Obsolete("The default constructor has been marked as obsolete. Please use an alternative constructor that requires parameters to initialize instances of this class.All property setters are also deprecated.")]  
		public RGBA()
		{
		}

		/// <summary>
		/// Constructor for the RGBA class.
		/// </summary>
		/// <param name="red">Sets the Red value.</param>
		/// <param name="green">Sets the Green value.</param>
		/// <param name="blue">Sets the Blue value.</param>
		/// <param name="alpha">Sets the Alpha value.</param>
		public RGBA(ushort red, ushort green, ushort blue, ushort alpha)
		{
			// Each bound is inclusive, and ushort cannot be negative, so the valid range is 0-255.
			// A single channel above 255 rejects all four.
			if (red <= 255 && green <= 255 && blue <= 255 && alpha <= 255)
			{
				Red = red;
				Green = green;
				Blue = blue;
				Alpha = alpha;
			}
			else
			{
				throw new ArgumentOutOfRangeException($"Values should be in the range of 0-255");
			}
		}
	}
}
