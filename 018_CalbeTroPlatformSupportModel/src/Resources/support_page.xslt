<?xml version="1.0" encoding="utf-8"?>
<!-- The support page: a header with the page's actions, then one category per group of facts. Colours are
     {{ name }} placeholders in the style text, filled from the theme after the transform; {{ img_root }}
     is the desktop's resource folder. The page calls its window (window.external) to save, open links
     and folders, and write e-mail. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns:s="http://www.sage.com/support/2011-01" exclude-result-prefixes="s">
  <xsl:output method="html" indent="yes"/>
  <xsl:param name="dateFormat" select="'DMY'"/>

  <xsl:template match="/s:support-info">
    <html>
      <head>
        <title>System Information</title>
        <style type="text/css">
body { background-color: {{ background_color }}; color: {{ font_color }}; font-family: Tahoma, Arial, sans-serif; font-size: 8pt; {{ scrollbar_colors }} }
a { color: {{ link_font_colour }}; }
.category { background-color: {{ category_back_colour }}; border: 1px solid {{ category_border_colour }}; margin: 6px; padding: 4px; }
.category h2 { color: {{ collated_font_colour }}; border-bottom: 1px solid {{ category_header_border_colour }}; font-size: 10pt; }
.label { color: {{ label_font_colour }}; width: 40%; }
.data { color: {{ data_font_colour }}; }
.error { font-style: italic; }
        </style>
        <script type="text/javascript">
function saveFile() { window.external.saveFile(); return false; }
function openUrl(url) { window.external.openUrl(url); return false; }
function showDirectory(dir) { window.external.showDirectory(dir); return false; }
function composeEmail(address) { window.external.composeEmail(address); return false; }
        </script>
      </head>
      <body>
        <div id="header"><img src="{{ img_root }}/support_header.png" alt="" /><h1>System Information</h1><p>Generated <xsl:call-template name="date"><xsl:with-param name="value" select="s:generated"/></xsl:call-template><xsl:text> </xsl:text><xsl:value-of select="substring(s:generated, 12, 5)"/>. <a href="#" onclick="return saveFile();">Save this information</a></p></div>
        <xsl:apply-templates select="s:application-info/s:contact-info"/>
        <xsl:apply-templates select="s:application-info"/>
        <xsl:apply-templates select="s:application-data-provider-missing"/>
        <xsl:apply-templates select="s:platform-info/*"/>
      </body>
    </html>
  </xsl:template>

  <!-- the application's contact details -->
  <xsl:template match="s:contact-info">
    <div class="category"><h2>Contact Us</h2><table>
      <xsl:for-each select="s:telephone"><tr><td class="label">Telephone</td><td class="data"><xsl:value-of select="."/></td></tr></xsl:for-each>
      <xsl:for-each select="s:email"><tr><td class="label">E-mail</td><td class="data"><a href="#" onclick="return composeEmail('{.}');"><xsl:value-of select="."/></a></td></tr></xsl:for-each>
      <xsl:for-each select="s:website"><tr><td class="label">Website</td><td class="data"><a href="#" onclick="return openUrl('{.}');"><xsl:value-of select="."/></a></td></tr></xsl:for-each>
    </table></div>
  </xsl:template>

  <xsl:template match="s:application-info">
    <div class="category"><h2><xsl:value-of select="s:application-name"/></h2><table>
      <xsl:for-each select="s:application-version"><tr><td class="label">Version</td><td class="data"><xsl:value-of select="."/></td></tr></xsl:for-each>
      <xsl:for-each select="s:licence-information/s:serial-number"><tr><td class="label">Serial number</td><td class="data"><xsl:value-of select="."/></td></tr></xsl:for-each>
      <xsl:for-each select="s:licence-information/s:company-name"><tr><td class="label">Company</td><td class="data"><xsl:value-of select="."/></td></tr></xsl:for-each>
      <xsl:apply-templates select="s:licence-information/s:item"/>
    </table></div>
    <xsl:for-each select="s:section">
      <div class="category"><h2><xsl:value-of select="@name"/></h2><table><xsl:apply-templates select="s:item"/></table></div>
    </xsl:for-each>
  </xsl:template>

  <xsl:template match="s:item">
    <tr><td class="label"><xsl:value-of select="@name"/></td><td class="data"><xsl:choose>
      <xsl:when test="@type = 'date'"><xsl:call-template name="date"><xsl:with-param name="value" select="."/></xsl:call-template></xsl:when>
      <xsl:when test="@type = 'directory'"><a href="#" onclick="return showDirectory('{translate(., '\', '/')}');"><xsl:value-of select="."/></a></xsl:when>
      <xsl:otherwise><xsl:value-of select="."/></xsl:otherwise>
    </xsl:choose></td></tr>
  </xsl:template>

  <xsl:template match="s:application-data-provider-missing">
    <div class="category"><h2>Application</h2><p class="error">The application gave no information of its own.</p></div>
  </xsl:template>

  <!-- a group of platform facts -->
  <xsl:template match="s:platform-info/*">
    <div class="category"><h2><xsl:call-template name="label"/></h2><table><xsl:apply-templates select="*" mode="fact"/></table></div>
  </xsl:template>

  <xsl:template match="*" mode="fact">
    <tr><td class="label"><xsl:call-template name="label"/></td><td class="data"><xsl:apply-templates select="." mode="value"/></td></tr>
  </xsl:template>

  <xsl:template match="s:memory" mode="fact">
    <xsl:apply-templates select="*" mode="fact"/>
  </xsl:template>

  <xsl:template match="s:hard-disks" mode="fact">
    <xsl:for-each select="s:disk"><tr><td class="label">Disk <xsl:value-of select="@drive-letter"/> (<xsl:value-of select="@file-system"/>)</td><td class="data"><xsl:value-of select="s:free-space/@value"/> of <xsl:value-of select="s:size/@value"/><xsl:text> </xsl:text><xsl:value-of select="s:size/@units"/> free</td></tr></xsl:for-each>
    <xsl:apply-templates select="s:retrieval-error" mode="fact"/>
  </xsl:template>

  <xsl:template match="s:application-data | s:common-application-data | s:local-application-data | s:windows-directory | s:windows-system-directory" mode="value">
    <xsl:choose>
      <xsl:when test="s:retrieval-error"><xsl:apply-templates select="s:retrieval-error" mode="value"/></xsl:when>
      <xsl:otherwise><a href="#" onclick="return showDirectory('{translate(., '\', '/')}');"><xsl:value-of select="."/></a></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="*" mode="value">
    <xsl:choose>
      <xsl:when test="s:retrieval-error"><xsl:apply-templates select="s:retrieval-error" mode="value"/></xsl:when>
      <xsl:when test="s:not-installed">Not installed</xsl:when>
      <xsl:when test="@value"><xsl:value-of select="@value"/><xsl:text> </xsl:text><xsl:value-of select="@units"/></xsl:when>
      <xsl:when test="@name"><xsl:value-of select="@name"/><xsl:text> </xsl:text><xsl:value-of select="@version"/></xsl:when>
      <xsl:when test="s:app-name | s:dotnet-framework">
        <xsl:for-each select="*"><xsl:if test="position() > 1">, </xsl:if><xsl:value-of select="."/><xsl:value-of select="@version"/><xsl:if test="@service-pack"> SP<xsl:value-of select="@service-pack"/></xsl:if></xsl:for-each>
      </xsl:when>
      <xsl:otherwise><xsl:value-of select="."/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="s:retrieval-error" mode="value">
    <span class="error" title="{s:type}">Could not be read: <xsl:value-of select="s:message"/></span>
  </xsl:template>

  <xsl:template match="s:retrieval-error" mode="fact">
    <tr><td class="label">Error</td><td class="data"><xsl:apply-templates select="." mode="value"/></td></tr>
  </xsl:template>

  <!-- an element's name as a label: "windows-user" gives "windows user" -->
  <xsl:template name="label">
    <xsl:value-of select="translate(local-name(), '-', ' ')"/>
  </xsl:template>

  <!-- an xs:date or xs:dateTime in the user's order of day, month and year ($dateFormat, e.g. DMY, mdY) -->
  <xsl:template name="date">
    <xsl:param name="value"/>
    <xsl:variable name="format" select="translate($dateFormat, 'dmy', 'DMY')"/>
    <xsl:choose>
      <xsl:when test="string-length($format) = 3">
        <xsl:call-template name="date-part"><xsl:with-param name="part" select="substring($format, 1, 1)"/><xsl:with-param name="value" select="$value"/></xsl:call-template>/<xsl:call-template name="date-part"><xsl:with-param name="part" select="substring($format, 2, 1)"/><xsl:with-param name="value" select="$value"/></xsl:call-template>/<xsl:call-template name="date-part"><xsl:with-param name="part" select="substring($format, 3, 1)"/><xsl:with-param name="value" select="$value"/></xsl:call-template>
      </xsl:when>
      <xsl:otherwise><xsl:value-of select="substring($value, 1, 10)"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template name="date-part">
    <xsl:param name="part"/>
    <xsl:param name="value"/>
    <xsl:choose>
      <xsl:when test="$part = 'D'"><xsl:value-of select="substring($value, 9, 2)"/></xsl:when>
      <xsl:when test="$part = 'M'"><xsl:value-of select="substring($value, 6, 2)"/></xsl:when>
      <xsl:otherwise><xsl:value-of select="substring($value, 1, 4)"/></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
