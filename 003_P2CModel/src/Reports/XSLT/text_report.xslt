<?xml version="1.0" encoding="utf-8"?>
<!-- The plain text report: each element with fields under its name, a field a line. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:param name="headerBgColor"/>
  <xsl:param name="bookmarkBgColor"/>

  <xsl:template match="/">
    <xsl:apply-templates select="*"/>
  </xsl:template>

  <xsl:template match="*[*]">
    <xsl:if test="*[not(*)]">
      <xsl:text>&#13;&#10;[</xsl:text><xsl:value-of select="local-name()"/><xsl:text>]&#13;&#10;</xsl:text>
    </xsl:if>
    <xsl:apply-templates select="*"/>
  </xsl:template>

  <xsl:template match="*">
    <xsl:value-of select="local-name()"/>
    <xsl:text>:&#9;</xsl:text>
    <xsl:value-of select="." disable-output-escaping="yes"/>
    <xsl:text>&#13;&#10;</xsl:text>
  </xsl:template>
</xsl:stylesheet>
