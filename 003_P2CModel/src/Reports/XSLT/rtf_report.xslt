<?xml version="1.0" encoding="utf-8"?>
<!-- The RTF report: each element with fields under its name in bold, a field a paragraph. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:param name="headerBgColor"/>
  <xsl:param name="bookmarkBgColor"/>

  <xsl:template match="/">
    <xsl:text disable-output-escaping="yes">{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20&#13;&#10;</xsl:text>
    <xsl:apply-templates select="*"/>
    <xsl:text>}</xsl:text>
  </xsl:template>

  <xsl:template match="*[*]">
    <xsl:if test="*[not(*)]">
      <xsl:text disable-output-escaping="yes">\par\b </xsl:text><xsl:value-of select="local-name()"/><xsl:text disable-output-escaping="yes">\b0\par&#13;&#10;</xsl:text>
    </xsl:if>
    <xsl:apply-templates select="*"/>
  </xsl:template>

  <xsl:template match="*">
    <xsl:value-of select="local-name()"/>
    <xsl:text disable-output-escaping="yes">:\tab </xsl:text>
    <xsl:call-template name="escape"><xsl:with-param name="s" select="string(.)"/></xsl:call-template>
    <xsl:text disable-output-escaping="yes">\par&#13;&#10;</xsl:text>
  </xsl:template>

  <!-- Backslash and braces are RTF's own; each goes out behind a backslash. -->
  <xsl:template name="escape">
    <xsl:param name="s"/>
    <xsl:if test="$s != ''">
      <xsl:variable name="c" select="substring($s, 1, 1)"/>
      <xsl:if test="contains('\{}', $c)"><xsl:text>\</xsl:text></xsl:if>
      <xsl:value-of select="$c" disable-output-escaping="yes"/>
      <xsl:call-template name="escape"><xsl:with-param name="s" select="substring($s, 2)"/></xsl:call-template>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
