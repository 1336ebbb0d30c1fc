/*
 * Holds a material's four colours, name, texture path and texture image bytes with their type
 * string, and defines when two materials count as equal. Both constructors set the path, name and
 * image type to empty strings. The parameterless one creates fresh VMColor objects, while the
 * other stores the references it is given. Equals compares the ambient, diffuse and emissive
 * colours channel by channel, then the texture path; specular colour, name and image data play no
 * part.
 */
using System;

namespace CalneRia
{
    public class VMMaterial : IEquatable<VMMaterial>
    {
        VMColor diffuseColor;
        VMColor ambientColor;
        VMColor specularColor;
        VMColor emissiveColor;
        string texturePath;
        string name;

        /// <summary>
        /// Neither constructor sets this, so it stays null until the property is assigned.
        /// </summary>
        byte[] textureImageArr;
        string textureImageType;

        /// <summary>
        /// Texture Imag Type.
        /// TextureImageTypeはfbxのテクスチャーファイル名として使われる。
        /// </summary>
        public string TextureImageType
        {
            get
            {
                return textureImageType;
            }

            set
            {
                textureImageType = value;
            }
        }









        /// <summary>
        /// テクスチャーイメージのバイト形式
        /// </summary>
        public Byte[] TextureImageArr
        {
            get
            {
                return textureImageArr;
            }

            set
            {
                textureImageArr = value;
            }
        }


        /// <summary>
        /// マテリアル名
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }



        /// <summary>
        /// テクスチャーのパスを取得するか設定します。
        /// 見つからなかったら""になります。
        /// </summary>
        public string TexturePath
        {
            get
            {
                return texturePath;
            }

            set
            {
                texturePath = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VMMaterial()
        {
            diffuseColor = new VMColor();
            ambientColor = new VMColor();
            specularColor = new VMColor();
            emissiveColor = new VMColor();
            // Empty rather than null, so two new materials compare equal on TexturePath in Equals.
            texturePath = "";

            name = "";

            textureImageType = "";
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="diffuseColor"></param>
        /// <param name="ambientColor"></param>
        /// <param name="specularColor"></param>
        /// <param name="emissiveColor"></param>
        public VMMaterial(VMColor diffuseColor, VMColor ambientColor, VMColor specularColor, VMColor emissiveColor)
        {
            // The caller's VMColor objects are kept by reference, so later changes to them show up
            // in this material.
            this.diffuseColor = diffuseColor;
            this.ambientColor = ambientColor;
            this.specularColor = specularColor;
            this.emissiveColor = emissiveColor;
            this.texturePath = "";

            this.name = "";

            textureImageType = "";
        }

        /// <summary>
        /// Diffuse Color.
        /// </summary>
        public VMColor DiffuseColor
        {
            get
            {
                return diffuseColor;
            }

            set
            {
                diffuseColor = value;
            }
        }



        /// <summary>
        /// ambientColor
        /// </summary>
        public VMColor AmbientColor
        {
            get
            {
                return ambientColor;
            }

            set
            {
                ambientColor = value;
            }
        }



        /// <summary>
        /// specularColor
        /// </summary>
        public VMColor SpecularColor
        {
            get
            {
                return specularColor;
            }

            set
            {
                specularColor = value;
            }
        }


        /// <summary>
        /// emissiveColor
        /// </summary>
        public VMColor EmissiveColor
        {
            get
            {
                return emissiveColor;
            }

            set
            {
                emissiveColor = value;
            }
        }



        /// <summary>
        /// Each colour check passes when both colours have equal R, G, B and A, or when either
        /// side's colour is null. Example: a material whose AmbientColor is null matches any
        /// ambient colour, so it can equal two materials whose ambient colours differ from each
        /// other.
        /// </summary>
        public bool Equals(VMMaterial obj)
        {
            bool diffuseCheck = false;
            bool emissiveCheck = false;
            bool ambientCheck = false;
            // A null argument is never equal, even though null colours on this instance are
            // tolerated below.
            if (obj == null)
            {
                return false;
            }
            if ((obj.AmbientColor == null || this.AmbientColor == null)
                || (obj.AmbientColor.R == this.AmbientColor.R
                && obj.AmbientColor.G == this.AmbientColor.G
                && obj.AmbientColor.B == this.AmbientColor.B
                && obj.AmbientColor.A == this.AmbientColor.A)
          )
            {
                ambientCheck = true;
            } else
            {
                ambientCheck = false;
            }
            if ((obj.DiffuseColor == null || this.DiffuseColor == null)
                || (obj.DiffuseColor.R == this.DiffuseColor.R
                && obj.DiffuseColor.G == this.DiffuseColor.G
                && obj.DiffuseColor.B == this.DiffuseColor.B
                && obj.DiffuseColor.A == this.DiffuseColor.A))
            {
                diffuseCheck = true;
            } else
            {
                diffuseCheck = false;
            }
            if((obj.EmissiveColor == null || this.EmissiveColor == null)
                || (obj.EmissiveColor.R == this.EmissiveColor.R
                && obj.EmissiveColor.G == this.EmissiveColor.G
                && obj.EmissiveColor.B == this.EmissiveColor.B
                && obj.EmissiveColor.A == this.EmissiveColor.A))
            {
                emissiveCheck = true;
            } else
            {
                emissiveCheck = false;
            }


            // All three colour checks must pass before the texture paths are compared with string
            // equality, which is ordinal and case-sensitive.
            if (diffuseCheck && emissiveCheck && ambientCheck)
            {
                return obj.TexturePath == this.TexturePath;
            } else
            {
                return false;
            }
        }

        /// <summary>
        /// A constant keeps hashing consistent with Equals, since equal materials always share a
        /// hash. It also puts every material under one hash value, so a Dictionary or HashSet using
        /// the default comparer finds a match by calling Equals on each stored material.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

    }
}
